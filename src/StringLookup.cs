using System.Globalization;

/// <summary>
/// Placeholder for the program's hidden strings. It decodes nothing: every id gives its own fixed
/// token, the id written in decimal twice and joined by a vertical bar (so that a token used as a
/// file dialog filter is still a valid "description|pattern" pair), and Get and avd give the same
/// token for an id.
/// </summary>
public static class StringLookup
{
    public static string Get(int id)
    {
        string number = id.ToString(CultureInfo.InvariantCulture);
        return number + "|" + number;
    }

    public static string avd(int id)
    {
        return Get(id);
    }
}
