// Stand-in for the MCAnalysis library, which is not available here: a version number with only
// the members that namespace MVs2 calls.
namespace MCAnalysis
{
    public class MVVersionNumber
    {
        public int major;
        public int minor;
        public int build;
        public int revision;

        public MVVersionNumber(int ma, int mi, int b, int r)
        {
            major = ma;
            minor = mi;
            build = b;
            revision = r;
        }
    }
}
