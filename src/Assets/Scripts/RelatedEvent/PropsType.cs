/// <summary>
/// Kind of prop asset: a texture or a prefab.
/// </summary>
public enum PropsType
{
	TEXTURE,
	PREFAB
}
