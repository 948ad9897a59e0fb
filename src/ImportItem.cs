/// <summary>
/// One row of the users CSV: the mailbox address and the PST file path to migrate into it.
/// </summary>
public sealed class ImportItem
{
    private string emailAddress;
    private string pstFilePath;

    public void SetEmailAddress(string value)
    {
        emailAddress = value;
    }

    /// <summary>
    /// The CSV's second field, which the migration opens as the PST file path.
    /// </summary>
    public void SetPstFilePath(string value)
    {
        pstFilePath = value;
    }

    public string GetPstFilePath()
    {
        return pstFilePath;
    }

    public string GetEmailAddress()
    {
        return emailAddress;
    }
}
