/*
 * Serializable pair of an asset bundle name and its version, which defaults to -1.
 */
using UnityEngine;

[System.Serializable]
public class AssetBundleVersionInfo
{
    public string AssetBundleName;
    public int AssetBundleVersion = -1;
}
