/*
 * Defines two small settings types, a curve pen and a legend entry. Each has copy and comparison
 * methods and the same tagged binary format: an Int32 tag from a private enum, then the value,
 * with FID_END closing the block. Their readers accept tags in any order, keep current values for
 * absent tags and return false on an unknown tag. MVLegendData can also swap a placeholder in its
 * text for a name the caller supplies.
 */
using System;
using System.IO;

namespace MVs2
{
    public class MVPen
    {
        // file ids
        private enum MVCurveFid
        {
            FID_COLOR = 1,
            FID_WIDTH = 2,
            FID_DASHSTYLE = 3,
            FID_CURVESTYLE = 4,
            FID_END = 999
        };


        // plot settings
        public enum MVCurveStyle
        {
            MVLINEAR = 0,
            MVSTAIRS = 1,
            MVCROSSES = 2,
            MVCIRCLES = 3,
            MVBARS_VERTICAL = 4
        }
        /// <summary>
        /// Color is kept as text, "Blue" by default. This class only copies, compares and
        /// serializes it and never checks that it names a real color.
        /// </summary>
        public string color;
        public float width;
        /// <summary>
        /// Serialized as Int32 and cast back on read without a range check, so any integer read
        /// from a file is kept.
        /// </summary>
        public System.Drawing.Drawing2D.DashStyle dashStyle;
        public MVCurveStyle curveStyle;
        
        public MVPen()
        {
            color = "Blue";
            width = 1;
            dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            curveStyle = MVCurveStyle.MVLINEAR;
        }
        public MVPen(string c, float w, System.Drawing.Drawing2D.DashStyle dS, MVCurveStyle cS)
        {
            color = c;
            width = w;
            dashStyle = dS;
            curveStyle = cS;
        }

        public MVPen getCopy()
        {
            MVPen cp = new MVPen();
            copyTo(cp);

            return cp;
        }
        public void copyTo(MVPen cp)
        {
            cp.color = color;
            cp.width = width;
            cp.dashStyle = dashStyle;
            cp.curveStyle = curveStyle;
        }
        /// <summary>
        /// Returns true at the first differing field. color uses string.Compare, which is
        /// case-sensitive and treats two nulls as equal; width uses float !=.
        /// </summary>
        public bool isDifferentFrom(MVPen cp)
        {
            if (string.Compare(cp.color, color) != 0) { return true; }
            if (cp.width != width) { return true; }
            if (cp.dashStyle != dashStyle) { return true; }
            if (cp.curveStyle != curveStyle) { return true; }
            return false;
        }

        /// <summary>
        /// width is written as a 4-byte float to match ReadSingle in readFromFile. color must be
        /// non-null, because BinaryWriter.Write(string) throws on null.
        /// </summary>
        public void writeToFile(BinaryWriter binWriter)
        {
            ////////////////////////////////
            // Write color
            binWriter.Write((Int32)MVCurveFid.FID_COLOR);
            binWriter.Write(color);

            ////////////////////////////////
            // Write width
            binWriter.Write((Int32)MVCurveFid.FID_WIDTH);
            binWriter.Write(width);

            ////////////////////////////////
            // Write dashStyle
            binWriter.Write((Int32)MVCurveFid.FID_DASHSTYLE);
            binWriter.Write((Int32)dashStyle);

            ////////////////////////////////
            // write curveStyle
            binWriter.Write((Int32)MVCurveFid.FID_CURVESTYLE);
            binWriter.Write((Int32)curveStyle);

            ///////////////////////////////////
            // write end ID
            binWriter.Write((Int32)MVCurveFid.FID_END);
        }
        /// <summary>
        /// Same tag loop as MVCoordSys.readFromFile. Absent tags leave fields unchanged, and an
        /// unknown tag returns false at once with the fields read so far kept.
        /// </summary>
        public bool readFromFile(BinaryReader binReader)
        {
            MVCurveFid fid;

            /////////////////////////////////
            // Read plot settings
            fid = (MVCurveFid)binReader.ReadInt32();
            while (fid != MVCurveFid.FID_END)
            {
                switch (fid)
                {
                    case MVCurveFid.FID_END:
                        break;

                    ///////////////////////////
                    // color
                    case MVCurveFid.FID_COLOR:
                        color = binReader.ReadString();
                        break;

                    ///////////////////////////
                    // width
                    case MVCurveFid.FID_WIDTH:
                        width = binReader.ReadSingle();
                        break;

                    ///////////////////////////
                    // dashStyle
                    case MVCurveFid.FID_DASHSTYLE:
                        dashStyle = (System.Drawing.Drawing2D.DashStyle)binReader.ReadInt32();
                        break;

                    ///////////////////////////
                    // curveStyle
                    case MVCurveFid.FID_CURVESTYLE:
                        curveStyle = (MVCurveStyle)binReader.ReadInt32();
                        break;

                    default:
                        return false;
                }

                fid = (MVCurveFid)binReader.ReadInt32();
            }
            return true;
        }
    }

    public class MVLegendData
    {
        private enum MVLegendFid
        {
            FID_ACTIVE = 1,
            FID_TEXT = 2,
            FID_POSITION = 3,
            FID_END = 999
        };

        public bool active;
        public string text;
        /// <summary>
        /// Only stored, copied, compared and serialized as an Int32 here; nothing in this class
        /// interprets it.
        /// </summary>
        public int position;

        public MVLegendData()
        {
            active = false;
            text = string.Empty;
            position = 0;
        }
        public MVLegendData(bool act, string txt, int pos)
        {
            active = act;
            text = txt;
            position = pos;
        }

        public MVLegendData getCopy()
        {
            MVLegendData cp = new MVLegendData();
            copyTo(cp);

            return cp;
        }
        public void copyTo(MVLegendData cp)
        {
            cp.active = active;
            cp.text = text;
            cp.position = position;
        }
        public bool isDifferentFrom(MVLegendData cp)
        {
            if (cp.active != active) { return true; }
            if (string.Compare(cp.text, text) != 0) { return true; }
            if (cp.position != position) { return true; }
            return false;
        }
        /// <summary>
        /// The placeholder that SubstituteYInText replaces. It is public so callers can put it into
        /// legend text.
        /// </summary>
        public const string Const_YFctName_Substitute = "$y";

        /// <summary>
        /// Overwrites text in place: each "$y" is replaced (ordinal and case-sensitive) and the
        /// result is trimmed. Example: " $y over t " with yStr "r1" becomes "r1 over t". After one
        /// call no placeholder is left, so a later call with another name changes nothing. A null
        /// yStr removes the placeholder.
        /// </summary>
        public void SubstituteYInText(string yStr)
        {
            text = (this.text.Replace(Const_YFctName_Substitute, yStr)).Trim();
        }

        /// <summary>
        /// active is written as bool, text with a length prefix and position as Int32, then FID_END
        /// follows. text must be non-null.
        /// </summary>
        public void writeToFile(BinaryWriter binWriter)
        {
            ////////////////////////////////
            // Write legend active
            binWriter.Write((Int32)MVLegendFid.FID_ACTIVE);
            binWriter.Write(active);

            ////////////////////////////////
            // Write text string
            binWriter.Write((Int32)MVLegendFid.FID_TEXT);
            binWriter.Write(text);

            ////////////////////////////////
            // Write text position
            binWriter.Write((Int32)MVLegendFid.FID_POSITION);
            binWriter.Write(position);

            ///////////////////////////////////
            // write end ID
            binWriter.Write((Int32)MVLegendFid.FID_END);
        }
        /// <summary>
        /// Reads tags until FID_END. On an unknown tag it returns false and keeps the fields
        /// already read.
        /// </summary>
        public bool readFromFile(BinaryReader binReader)
        {
            MVLegendFid fid;

            /////////////////////////////////
            // Read plot settings
            fid = (MVLegendFid)binReader.ReadInt32();
            while (fid != MVLegendFid.FID_END)
            {
                switch (fid)
                {
                    case MVLegendFid.FID_END:
                        break;

                    ///////////////////////////
                    // legend active
                    case MVLegendFid.FID_ACTIVE:
                        active = binReader.ReadBoolean();
                        break;

                    ///////////////////////////
                    // legend text
                    case MVLegendFid.FID_TEXT:
                        text = binReader.ReadString();
                        break;

                    ///////////////////////////
                    // legend position
                    case MVLegendFid.FID_POSITION:
                        position = binReader.ReadInt32();
                        break;

                    default:
                        return false;
                }

                fid = (MVLegendFid)binReader.ReadInt32();
            }
            return true;
        }
    }
}
