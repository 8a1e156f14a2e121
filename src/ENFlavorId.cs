/// <summary>
/// Holds string constants for flavor ids: gold, shell, a plain star and star1 through star7. Being
/// const, each value is compiled into the code that uses it.
/// </summary>
public class ENFlavorId
{

    public const string Gold = "gold";
    public const string Shell = "shell";

    public const string Star = "star";
    public const string Star1 = "star1";
    public const string Star2 = "star2";
    public const string Star3 = "star3";
    public const string Star4 = "star4";
    public const string Star5 = "star5";
    public const string Star6 = "star6";
    public const string Star7 = "star7";
}
