/// <summary>
/// Lists the three axes, x, y and z, as separate values.
/// </summary>
public enum EngineRotorRotationAxis{x,y,z}; 
