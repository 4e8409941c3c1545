// Stand-in for the Office type library (Microsoft.Office.Core) as far as the PowerPoint importer calls it:
// the three-state flag that the PowerPoint stand-in takes and answers.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}
