/*
 * Holds one source path and the destination path that Transformer.Transform writes to.
 */
namespace RENNOVEL.MicroStation.RibbonConvertor;

internal class FilePair
{
    public string SourceFile
    {
        get;
        set;
    }
    public string DestinationFile
    {
        get;
        set;
    }
}
