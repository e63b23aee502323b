/// <summary>
/// Holds input and output file paths and a passphrase string.
/// </summary>
internal class FileCipher
{
    private string inputPath;
    private string outputPath;
    private string passphrase;
}
