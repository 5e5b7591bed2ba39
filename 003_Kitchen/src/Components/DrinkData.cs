namespace Kitchen;

/// <summary>
/// Up to three parts, each a flavour from 1 to 5; -1 is an empty part.
/// </summary>
public struct DrinkData
{
    public int Part1;
    public int Part2;
    public int Part3;

    public static DrinkData Create(int part1, int part2, int part3) =>
        new DrinkData { Part1 = part1, Part2 = part2, Part3 = part3 };
}
