/// <summary>
/// Callback taking any number of arguments packed into one object array.
/// </summary>
public delegate void DelayedFunction(params object[] parameters);
