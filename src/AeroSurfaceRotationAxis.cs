/// <summary>
/// Selects one of three axes, x, y or z, as separate values.
/// </summary>
public enum AeroSurfaceRotationAxis{x,y,z}; 
