/*
 * Round-trips weather and world-map data from binary to XML and back to binary, then prints item
 * counts and a byte comparison of each source file against its rebuilt copy. Exec handles weather
 * fully before the world map, and both use the same DATA, XML and BIN subfolders under one root.
 * FirstDiff supplies the comparison.
 */
using BinXmlConverter.Classes;
using static BinXmlConverter.Classes.WeatherPackage;
using static BinXmlConverter.Classes.WorldMapPackage;

class Program
{
    private static void Exec(string[] args)
    {
        string RootPath = @"C:\GDMO\BDMO\DProject_vs2022\Tool\BinXmlConverter2\bin\Debug\net8.0-windows";
        string instPath = Path.Combine(RootPath, "DATA", "Weather.bin");
        string xmlPath = Path.Combine(RootPath, "XML", "Weather", "Weather.xml");
        string binPath = Path.Combine(RootPath, "BIN", "Weather.bin");

        WeatherGroup[] groups = WeatherPackage.ReadFromBinary(instPath);
        WeatherPackage.ExportToXml(xmlPath, groups);
        // The XML just written is read back, so the rebuilt binary reflects the XML content rather
        // than the in-memory groups.
        WeatherGroup[] importedGroups = WeatherPackage.ImportFromXml(xmlPath);
        WeatherPackage.WriteToBinary(binPath, importedGroups);

        // Counts come from the groups read from the source binary, not from the imported ones.
        var groupCount = groups.Length;
        var weatherCount = groups.Sum(g => g.Weathers.Length);
        var elementCount = groups.Sum(g => g.Weathers.Sum(w => w.Elements.Length));
        Console.WriteLine($"WeatherCounts=groups:{groupCount},weathers:{weatherCount},elements:{elementCount}");
        // A firstDiff of -1 with equal lengths means the rebuilt file matches the source byte for
        // byte.
        Console.WriteLine($"WeatherRoundtrip=len:{new FileInfo(instPath).Length}/{new FileInfo(binPath).Length},firstDiff:{FirstDiff(File.ReadAllBytes(instPath), File.ReadAllBytes(binPath))}");

        string worldInstPath = Path.Combine(RootPath, "DATA", "WorldMap.bin");
        string worldXmlPath = Path.Combine(RootPath, "XML", "WorldMap", "WorldMap.xml");
        string areaXmlPath = Path.Combine(RootPath, "XML", "WorldMap", "AreaMap.xml");
        string worldBinPath = Path.Combine(RootPath, "BIN", "WorldMap.bin");

        var worldMap = WorldMapPackage.ReadFromBinary(worldInstPath);
        // Item1 holds the worlds and Item2 the areas, and each goes to its own XML file.
        WorldMapPackage.ExportToXml(worldXmlPath, areaXmlPath, worldMap.Item1, worldMap.Item2);
        var importedWorldMap = WorldMapPackage.ImportFromXml(worldXmlPath, areaXmlPath);
        WorldMapPackage.WriteToBinary(worldBinPath, importedWorldMap.Item1, importedWorldMap.Item2);

        Console.WriteLine($"WorldMapCounts=worlds:{worldMap.Item1.Length},areas:{worldMap.Item2.Length}");
        Console.WriteLine($"WorldMapRoundtrip=len:{new FileInfo(worldInstPath).Length}/{new FileInfo(worldBinPath).Length},firstDiff:{FirstDiff(File.ReadAllBytes(worldInstPath), File.ReadAllBytes(worldBinPath))}");
    }

    /// <summary>
    /// Returns the index of the first unequal byte, or -1 when both arrays are identical.
    /// </summary>
    internal static int FirstDiff(byte[] left, byte[] right)
    {
        int length = Math.Min(left.Length, right.Length);
        for (int i = 0; i < length; i++)
        {
            if (left[i] != right[i])
                return i;
        }

        // When one array is a prefix of the other, the shorter length is returned: for [1,2,3]
        // against [1,2] that is 2.
        return left.Length == right.Length ? -1 : length;
    }
}
