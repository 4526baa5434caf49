/*
 * Holds a four-part dotted version (Channel.Client.Update.Count) as shorts. Load reads it from
 * LocalStorage under "client_version", and GetString writes it back out in the same dotted form.
 * Load returns false when the key is missing or the stored string does not have exactly four
 * parts.
 */
using System;

public class VersionInfo
{
    private const string kClientVersionKey = "client_version";

    public short Channel;
    public short Client;
    public short Update;
    public short Count;

    public VersionInfo()
    {
    }

    public bool Load()
    {
        if (!LocalStorage.HasKey(kClientVersionKey)) return false;
        
        return SetByString(LocalStorage.GetString(kClientVersionKey, string.Empty));
    }

    public bool SetByString(string version)
    {
        // Empty segments are dropped, so "1..2.3.4" still gives four parts. A part that is not a
        // number makes Int16.Parse throw instead of returning false.
        string[] p = version.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
        if (p == null || p.Length != 4)
            return false;
        Channel = Int16.Parse(p[0]);
        Client = Int16.Parse(p[1]);
        Update = Int16.Parse(p[2]);
        Count = Int16.Parse(p[3]);
        return true;
    }

    public string GetString()
    {
        return Channel + "." + Client + "." + Update + "." + Count;
    }

    public void Save()
    {
        
    }
}
