/*
 * Holds a plot coordinate system: axis ranges, grid spacing, axis styles and labels, with defaults
 * set in the constructor. getCopy and copyTo duplicate every field, differsFrom compares them all,
 * and the two grid-count methods work out how many grid steps fit between a grid start and the
 * axis maximum. writeToFile and readFromFile share a tagged binary format. Each field is an Int32
 * tag from mvCSFid followed by its value, and FID_END closes the block. The reader therefore
 * accepts fields in any order and keeps the current value of any field whose tag is absent.
 */
using System;
using System.IO;

namespace MVs2
{
    public class MVCoordSys
    {
        public enum mvCSType
        {
            UNDEF = 0,
            ABSOLUTE_VALUE = 1,
            ARGUMENT = 2,
            PLOT = 3,
            MAPPING = 4
        }
        /// <summary>
        /// Stored and serialized as Int32. readFromFile casts the integer back without a range
        /// check, because C# enum casts do not check, so any other integer read from a file is kept
        /// as an unnamed enum value.
        /// </summary>
        public enum mvCSStyle
        {
            LINEAR = 1,
            LOGARITHM = 2
        }
        /// <summary>
        /// Each tag's value type is fixed by its case in readFromFile: double, bool, Int32-backed
        /// style or length-prefixed string. These numbers are what files contain, so changing one
        /// makes streams written earlier unreadable by readFromFile.
        /// </summary>
        public enum mvCSFid
        {
            FID_XMIN = 1,
            FID_YMIN = 2,
            FID_XMAX = 3,
            FID_YMAX = 4,
            FID_X0_0 = 5,
            FID_X0_1 = 6,
            FID_GRID_XSTART = 7,
            FID_GRID_YSTART = 8,
            FID_GRID_XDELTA = 9,
            FID_GRID_YDELTA = 10,
            FID_GRID_LINESVISIBLE = 11,
            FID_XSTYLE = 12,
            FID_YSTYLE = 13,
            FID_LABELX = 14,
            FID_LABELY = 15,
            FID_YSTYLE_DB = 17,
            FID_END = 999
        };

        /// <summary>
        /// copyTo, differsFrom and both file methods index [0] and [1] directly, so the array must
        /// always hold at least two elements.
        /// </summary>
        public double[] x0;
        public double xmin;
        public double ymin;
        public double xmax;
        public double ymax;
        /// <summary>
        /// Grid lines begin at grid_xstart/grid_ystart and repeat every grid_xdelta/grid_ydelta. A
        /// delta of zero or less makes the grid-count methods return -1.
        /// </summary>
        public double grid_xstart;
        public double grid_ystart;
        public double grid_xdelta;
        public double grid_ydelta;
        public bool grid_LinesVisible;
        public mvCSStyle xStyle;
        public mvCSStyle yStyle;
        /// <summary>
        /// Has its own tag, FID_YSTYLE_DB. In this class it is only copied, compared and
        /// serialized.
        /// </summary>
        public bool yStyle_dB;
        public string labelx;
        public string labely; 

        /*
         * Defines an Coordinate System class for Multivariable functions
         */
        public MVCoordSys()
        {
            // With these defaults getNrOfGrid_xLines returns (100 - -20)/10 = 12 and
            // getNrOfGrid_yLines returns (40 - -20)/10 = 6.
            xmin = -20.0;
            ymin = -20.0;
            xmax = 100.0;
            ymax = 40.0;
            x0 = new double[2];
            x0[0] = 0; x0[1] = 0;
            grid_xstart = -20.0;
            grid_ystart = -20.0;
            grid_xdelta = 10.0;
            grid_ydelta = 10.0;
            grid_LinesVisible = true;
            xStyle = mvCSStyle.LINEAR;
            yStyle = mvCSStyle.LINEAR;
            yStyle_dB = false;
            labelx = "t [s]";
            labely = "r [m]";
        }

        /// <summary>
        /// Builds the copy through the constructor so it gets its own x0 array before copyTo fills
        /// it. The copy shares no array with this instance.
        /// </summary>
        public MVCoordSys getCopy()
        {
            MVCoordSys cp = new MVCoordSys();
            copyTo(cp);

            return cp;
        }
        /// <summary>
        /// Fills cp.x0 element by element rather than assigning the array, so cp keeps its own
        /// array; cp.x0 must already exist with two elements. Labels are assigned by reference,
        /// which is harmless because strings are immutable.
        /// </summary>
        public void copyTo(MVCoordSys cp)
        {
            cp.xmin = xmin;
            cp.ymin = ymin;
            cp.xmax = xmax;
            cp.ymax = ymax;
            cp.x0[0] = x0[0];
            cp.x0[1] = x0[1];
            cp.grid_xstart = grid_xstart;
            cp.grid_ystart = grid_ystart;
            cp.grid_xdelta = grid_xdelta;
            cp.grid_ydelta = grid_ydelta;
            cp.grid_LinesVisible = grid_LinesVisible;
            cp.xStyle = xStyle;
            cp.yStyle = yStyle;
            cp.yStyle_dB = yStyle_dB;
            cp.labelx = labelx;
            cp.labely = labely;
        }
        /// <summary>
        /// Returns a fractional count of grid steps without rounding. -1 means no count can be
        /// given: the delta is not positive, or the axis is logarithmic and xmax is not positive.
        /// </summary>
        public double getNrOfGrid_xLines()
        {
            if (grid_xdelta > 0)
            {
                if (xStyle == mvCSStyle.LOGARITHM)
                {
                    if (xmax > 0)
                    {
                        // The logarithmic branch ignores the delta's size and counts tenths of a
                        // decade from grid_xstart to xmax. Example: grid_xstart = 1 and xmax =
                        // 1000 give 10 * log10(1000) = 30.
                        return 10.0 * Math.Log10(xmax/grid_xstart);
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    // Linear example: xmax = 50, grid_xstart = 0 and grid_xdelta = 5 give 10.
                    return (xmax - grid_xstart)/grid_xdelta;
                }
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Same rules as getNrOfGrid_xLines, applied to ymax, grid_ystart and grid_ydelta.
        /// </summary>
        public double getNrOfGrid_yLines()
        {
            if (grid_ydelta > 0)
            {
                if (yStyle == mvCSStyle.LOGARITHM)
                {
                    if (ymax > 0)
                    {
                        return 10.0 * Math.Log10(ymax/grid_ystart);
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return (ymax - grid_ystart)/grid_ydelta;
                }
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Returns true at the first differing field and false only when all fields match. Doubles
        /// use !=, so a NaN field counts as different even against itself. string.Compare treats
        /// two null labels as equal and a null label as differing from a non-null one.
        /// </summary>
        public bool differsFrom(MVCoordSys cp)
        {
            if (cp.xmin != xmin) { return true; }
            if (cp.ymin != ymin) { return true; }
            if (cp.xmax != xmax) { return true; }
            if (cp.ymax != ymax) { return true; }
            if (cp.x0[0] != x0[0]) { return true; }
            if (cp.x0[1] != x0[1]) { return true; }
            if (cp.grid_xstart != grid_xstart) { return true; }
            if (cp.grid_ystart != grid_ystart) { return true; }
            if (cp.grid_xdelta != grid_xdelta) { return true; }
            if (cp.grid_ydelta != grid_ydelta) { return true; }
            if (cp.grid_LinesVisible != grid_LinesVisible) { return true; }
            if (cp.xStyle != xStyle) { return true; }
            if (cp.yStyle != yStyle) { return true; }
            if (cp.yStyle_dB != yStyle_dB) { return true; }
            if (string.Compare(cp.labelx, labelx) != 0) { return true; }
            if (string.Compare(cp.labely, labely) != 0) { return true; }
            return false;
        }

        /// <summary>
        /// Every field is written with its tag, so a block written here always reads back
        /// completely; readFromFile does not depend on this order. BinaryWriter.Write(string)
        /// throws on null, so both labels must be non-null when this runs.
        /// </summary>
        public void writeToFile(BinaryWriter binWriter)
        {
            ////////////////////////////////
            // Write xmin
            binWriter.Write((Int32)mvCSFid.FID_XMIN);
            binWriter.Write(xmin);

            ////////////////////////////////
            // Write ymin
            binWriter.Write((Int32)mvCSFid.FID_YMIN);
            binWriter.Write(ymin);

            ////////////////////////////////
            // Write xmax
            binWriter.Write((Int32)mvCSFid.FID_XMAX);
            binWriter.Write(xmax);

            ////////////////////////////////
            // Write ymax
            binWriter.Write((Int32)mvCSFid.FID_YMAX);
            binWriter.Write(ymax);

            ////////////////////////////////
            // Write x0_0, no number check
            binWriter.Write((Int32)mvCSFid.FID_X0_0);
            binWriter.Write(x0[0]);

            ////////////////////////////////
            // Write x0_1, no number check
            binWriter.Write((Int32)mvCSFid.FID_X0_1);
            binWriter.Write(x0[1]);

            ////////////////////////////////
            // Write grid_xstart
            binWriter.Write((Int32)mvCSFid.FID_GRID_XSTART);
            binWriter.Write(grid_xstart);

            ////////////////////////////////
            // Write grid_ystart
            binWriter.Write((Int32)mvCSFid.FID_GRID_YSTART);
            binWriter.Write(grid_ystart);

            ////////////////////////////////
            // Write grid_xdelta,
            binWriter.Write((Int32)mvCSFid.FID_GRID_XDELTA);
            binWriter.Write(grid_xdelta);

            ////////////////////////////////
            // Write grid_ydelta,
            binWriter.Write((Int32)mvCSFid.FID_GRID_YDELTA);
            binWriter.Write(grid_ydelta);

            ////////////////////////////////
            // Write grid visible
            binWriter.Write((Int32)mvCSFid.FID_GRID_LINESVISIBLE);
            binWriter.Write(grid_LinesVisible);

            ////////////////////////////////
            // Write xStyle
            binWriter.Write((Int32)mvCSFid.FID_XSTYLE);
            // Enums go out as Int32 so readFromFile can read them with ReadInt32 and cast them
            // back.
            binWriter.Write((Int32)xStyle);

            ////////////////////////////////
            // Write yStyle
            binWriter.Write((Int32)mvCSFid.FID_YSTYLE);
            binWriter.Write((Int32)yStyle);

            ////////////////////////////////
            // Write yStyle_dB
            binWriter.Write((Int32)mvCSFid.FID_YSTYLE_DB);
            binWriter.Write(yStyle_dB);

            ////////////////////////////////
            // Write labelx
            binWriter.Write((Int32)mvCSFid.FID_LABELX);
            // BinaryWriter writes strings with a length prefix, which ReadString consumes on the
            // way back.
            binWriter.Write(labelx);
            
            ////////////////////////////////
            // Write labely
            binWriter.Write((Int32)mvCSFid.FID_LABELY);
            binWriter.Write(labely);

            ///////////////////////////////////
            // write end ID
            binWriter.Write((Int32)mvCSFid.FID_END);
        }
        /// <summary>
        /// Reads tag/value pairs until FID_END and then returns true. Fields whose tags never
        /// appear keep their values from before the call. An unrecognized tag returns false at
        /// once: earlier fields stay updated and the stream stays just past that tag. Running off
        /// the end of the stream throws from BinaryReader instead of returning false.
        /// </summary>
        public bool readFromFile(BinaryReader binReader)
        {
            mvCSFid fid;

            /////////////////////////////////
            // Read plot settings
            fid = (mvCSFid)binReader.ReadInt32();
            while (fid != mvCSFid.FID_END)
            {
                switch (fid)
                {
                    case mvCSFid.FID_END:
                        break;

                    ///////////////////////////
                    // XMIN
                    case mvCSFid.FID_XMIN:
                        xmin = binReader.ReadDouble();
                        break;

                    ///////////////////////////
                    // YMIN
                    case mvCSFid.FID_YMIN:
                        ymin = binReader.ReadDouble();
                        break;

                    ///////////////////////////
                    // XMAX
                    case mvCSFid.FID_XMAX:
                        xmax = binReader.ReadDouble();
                        break;

                    ///////////////////////////
                    // YMAX
                    case mvCSFid.FID_YMAX:
                        ymax = binReader.ReadDouble();
                        break;

                    ///////////////////////////
                    // X0_0
                    case mvCSFid.FID_X0_0:
                        x0[0] = binReader.ReadDouble();
                        break;
                    ///////////////////////////
                    // X0_1
                    case mvCSFid.FID_X0_1:
                        x0[1] = binReader.ReadDouble();
                        break;
                    ///////////////////////////
                    // GRID_XSTART
                    case mvCSFid.FID_GRID_XSTART:
                        grid_xstart = binReader.ReadDouble();
                        break;
                    ///////////////////////////
                    // GRID_YSTART
                    case mvCSFid.FID_GRID_YSTART:
                        grid_ystart = binReader.ReadDouble();
                        break;

                    ///////////////////////////
                    // GRID_XDELTA
                    case mvCSFid.FID_GRID_XDELTA:
                        grid_xdelta = binReader.ReadDouble();
                        break;

                    ///////////////////////////
                    // GRID_YDELTA
                    case mvCSFid.FID_GRID_YDELTA:
                        grid_ydelta = binReader.ReadDouble();
                        break;

                    ///////////////////////////
                    // GRID_LINESVISIBLE
                    case mvCSFid.FID_GRID_LINESVISIBLE:
                        grid_LinesVisible = binReader.ReadBoolean();
                        break;

                    ///////////////////////////
                    // XSTYLE
                    case mvCSFid.FID_XSTYLE:
                        // The integer is cast without a range check, so a value outside mvCSStyle
                        // is stored as it is.
                        xStyle = (mvCSStyle)(binReader.ReadInt32());
                        break;

                    ///////////////////////////
                    // YSTYLE
                    case mvCSFid.FID_YSTYLE:
                        yStyle = (mvCSStyle)(binReader.ReadInt32());
                        break;

                    ///////////////////////////
                    // YSTYLE dB
                    case mvCSFid.FID_YSTYLE_DB:
                        yStyle_dB = binReader.ReadBoolean();
                        break;

                    ///////////////////////////
                    // LABELX
                    case mvCSFid.FID_LABELX:
                        labelx = binReader.ReadString();
                        break;

                    ///////////////////////////
                    // LABELY
                    case mvCSFid.FID_LABELY:
                        labely = binReader.ReadString();
                        break;

                    // The length of an unknown tag's value cannot be known, so reading cannot go
                    // on and the caller gets false.
                    default:
                        // unknown ID found
                        return false;
                }

                fid = (mvCSFid)binReader.ReadInt32();
            }
            return true;
        }

    }
}
