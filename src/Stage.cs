/// <summary>
/// Holds a stage Index that only this class can set.
/// </summary>
public class Stage
{
	public int Index{ get; private set; }
}
