/*
 * Component that only holds a mesh filter and a renderer; its Start does nothing.
 */
using UnityEngine;

public class BuildingModeSize : MonoBehaviour
{
    public MeshFilter mesh;
    public Renderer curRenderer;
    void Start()
    {

    }
}
