/// <summary>
/// 场景类型
/// </summary>
public enum SceneType{
    NONE,
    Main,
    Fight,
    Map,
    MapEditor,
    Login,
    LODING,
    INIT,
	FamilyMap,
    /// <summary>
    /// Aliases: Init equals INIT and Loading equals LODING, same numeric values.
    /// </summary>
    Init = INIT, Loading = LODING
}
