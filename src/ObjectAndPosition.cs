/// <summary>
/// An object paired with a value taken from it, e.g. a GameObject and its position.
/// </summary>
public class ObjectAndPosition<T1, T2>
{
	public T1 go;
	public T2 position;

	public ObjectAndPosition(T1 go, T2 position)
	{
		this.go = go;
		this.position = position;
	}
}
