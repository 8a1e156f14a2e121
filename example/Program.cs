using System;

/// <summary>
/// dotnet run --project example -- [seed] &lt; commands.txt
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}
