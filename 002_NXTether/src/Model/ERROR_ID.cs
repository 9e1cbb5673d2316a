namespace NXTether.Model
{
    /// <summary>
    /// Messages of VMBellerioManager.ShowErrorMessage named by id; the value is the message number it switches on.
    /// </summary>
    public enum ERROR_ID
    {
        DiskFull = 30,
        PCDoesNotExistMessage = 33,
        FolderPathTooLong = 36,
        FolderPathTooLongMessage = 46
    }
}
