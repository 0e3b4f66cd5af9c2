namespace MyMesh
{
    /// <summary>
    /// MappingMgr引用了这个命名空间, 其中没有它用到的成员
    /// </summary>
    public static class MeshLightmap
    {
    }
}
