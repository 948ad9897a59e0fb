/// <summary>
/// The licence public key is hidden like the program's other strings, so this gives no key.
/// </summary>
public static class LicenseKeyProvider
{
    public static string bhp()
    {
        return null;
    }
}
