// Stand-in for the MCAnalysis library, which is not available here: a named constant with only
// the members that namespace MVs2 calls.
using System;
using System.IO;

namespace MCAnalysis
{
    /// <summary>
    /// Named constant of a document, stored as tagged fields closed by FID_END.
    /// </summary>
    public class MCScalar
    {
        // file ids
        private enum MCScalarFid
        {
            FID_NAME = 1,
            FID_VALUE = 2,
            FID_END = 999
        };

        public string name;
        public double value;

        public MCScalar()
        {
            name = string.Empty;
            value = 0;
        }

        public void copyTo(MCScalar cp)
        {
            cp.name = name;
            cp.value = value;
        }

        public void writeToFile(BinaryWriter binWriter)
        {
            ////////////////////////////////
            // Write name
            binWriter.Write((Int32)MCScalarFid.FID_NAME);
            binWriter.Write(name);

            ////////////////////////////////
            // Write value
            binWriter.Write((Int32)MCScalarFid.FID_VALUE);
            binWriter.Write(value);

            ///////////////////////////////////
            // write end ID
            binWriter.Write((Int32)MCScalarFid.FID_END);
        }

        public bool readFromFile(BinaryReader binReader)
        {
            MCScalarFid fid;

            /////////////////////////////////
            // Read constant
            fid = (MCScalarFid)binReader.ReadInt32();
            while (fid != MCScalarFid.FID_END)
            {
                switch (fid)
                {
                    ///////////////////////////
                    // name
                    case MCScalarFid.FID_NAME:
                        name = binReader.ReadString();
                        break;

                    ///////////////////////////
                    // value
                    case MCScalarFid.FID_VALUE:
                        value = binReader.ReadDouble();
                        break;

                    default:
                        return false;
                }

                fid = (MCScalarFid)binReader.ReadInt32();
            }
            return true;
        }
    }
}
