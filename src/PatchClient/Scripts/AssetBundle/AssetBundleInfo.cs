/*
 * Plain record for one asset bundle: name, version, URL, loaded bundle, local flag and size.
 */
using UnityEngine;
using System;

public class AssetBundleInfo
{
    public string Name;
    public int Version;
    public string URL;
    public AssetBundle AB;
    public bool Local;
    public float Size;
}
