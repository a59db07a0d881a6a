using System;
using System.Collections.Generic;
using System.IO;

namespace MVs2
{
    /// <summary>
    /// Comment of a document: its lines in order, stored as tagged fields closed by FID_END.
    /// </summary>
    public class MVComment
    {
        // file ids
        private enum MVCommentFid
        {
            FID_LINE = 1,
            FID_END = 999
        };

        // comment lines
        public List<string> lines;

        public MVComment()
        {
            lines = new List<string>();
        }

        /////////////////////
        // clears all lines
        public void Clear()
        {
            lines.Clear();
        }

        /////////////////////
        // add the lines of another comment after the own lines
        public void extendBy(MVComment mvCommentAdd)
        {
            lines.AddRange(mvCommentAdd.lines);
        }

        public void writeToFile(BinaryWriter binWriter)
        {
            ////////////////////////////////
            // Write each line
            foreach (string s in lines)
            {
                binWriter.Write((Int32)MVCommentFid.FID_LINE);
                binWriter.Write(s);
            }

            ///////////////////////////////////
            // write end ID
            binWriter.Write((Int32)MVCommentFid.FID_END);
        }

        /// <summary>
        /// Appends one line per FID_LINE until FID_END; returns false on an unknown ID.
        /// </summary>
        public bool readFromFile(BinaryReader binReader)
        {
            MVCommentFid fid;

            /////////////////////////////////
            // Read comment lines
            fid = (MVCommentFid)binReader.ReadInt32();
            while (fid != MVCommentFid.FID_END)
            {
                switch (fid)
                {
                    ///////////////////////////
                    // line
                    case MVCommentFid.FID_LINE:
                        lines.Add(binReader.ReadString());
                        break;

                    default:
                        return false;
                }

                fid = (MVCommentFid)binReader.ReadInt32();
            }
            return true;
        }
    }
}
