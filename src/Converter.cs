/// <summary>
/// Turns distances into the text that the screens show.
/// </summary>
public static class Converter
{
    public static string MetersToCurrentUnits(int meters, bool addUnit, bool showDecimals)
    {
        string text = showDecimals ? (meters / 1000f).ToString("0.00") : (meters / 1000).ToString();
        return addUnit ? text + " km" : text;
    }
}
