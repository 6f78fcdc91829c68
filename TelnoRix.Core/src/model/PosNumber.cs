namespace TelnoRix.Core.model;

public class PosNumber
{
    /// <summary>
    /// Branch is short for branch / filiaal
    /// </summary>
    public int Branch { get; set; }
    public int Pos { get; set; }
}
