/// <summary>
/// Base for objectives; it holds only the flag saying one is done.
/// </summary>
public abstract class Objective
{
    public bool Done { get; set; }
}
