using System.Numerics;

/// <summary>
/// A snack on the table; two of one level merge into one of the next.
/// </summary>
public class Element
{
    public int Level;

    /// <summary>
    /// Earning per second on the shelf, doubling with each level.
    /// </summary>
    public BigInteger GetEarning()
    {
        return BigInteger.Pow(2, Level - 1);
    }
}
