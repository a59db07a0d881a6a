/*
 * Holds two shared four-part version numbers, one for the file format and one for the code.
 */
using MCAnalysis;

namespace MVs2
{
    public class MVDownwardPortables
    {
    }

    public class MVUpwardPortables
    {
        // version number inputs
        public static MVVersionNumber mvVersionNumber_currentFileFormat = new MVVersionNumber(2, 0, 1, 1);
        public static MVVersionNumber mvVersionNumber_currentCode = new MVVersionNumber(2, 1, 0, 2);
    }


}
