using System;
using System.IO;

namespace MVs2
{
    /// <summary>
    /// One plot of a document: its name, the pen its curve is drawn with and its legend entry,
    /// stored as tagged fields closed by FID_END.
    /// </summary>
    public class MVSinglePlot
    {
        // file ids
        private enum MVSinglePlotFid
        {
            FID_NAME = 1,
            FID_PEN = 2,
            FID_LEGEND = 3,
            FID_END = 999
        };

        public string name;
        public MVPen mvPen;
        public MVLegendData mvLegendData;

        public MVSinglePlot()
        {
            name = string.Empty;
            mvPen = new MVPen();
            mvLegendData = new MVLegendData();
        }

        /// <summary>
        /// Reads a new plot until FID_END; returns false on an unknown ID or when the pen or the
        /// legend read fails.
        /// </summary>
        public static Boolean readMVSinglePlot(BinaryReader binReader, out MVSinglePlot mvSP)
        {
            MVSinglePlotFid id;
            mvSP = new MVSinglePlot();

            Boolean noError = true;
            Boolean endOfInfoReached = false;
            while ((noError) && (!endOfInfoReached))
            {
                // read Information ID
                id = (MVSinglePlotFid)(binReader.ReadInt32());
                switch (id)
                {
                    //////////////////////////////
                    // read name
                    case MVSinglePlotFid.FID_NAME:
                        mvSP.name = binReader.ReadString();
                        break;

                    //////////////////////////////
                    // read pen
                    case MVSinglePlotFid.FID_PEN:
                        noError = mvSP.mvPen.readFromFile(binReader);
                        break;

                    //////////////////////////////
                    // read legend
                    case MVSinglePlotFid.FID_LEGEND:
                        noError = mvSP.mvLegendData.readFromFile(binReader);
                        break;

                    //////////////////////////////
                    // END OF INFORMATIONS
                    case MVSinglePlotFid.FID_END:
                        endOfInfoReached = true;
                        break;

                    //////////////////////////////
                    // UNKNOWN ID
                    default:
                        return false;
                }
            }
            return noError;
        }

        public static void writeMVSinglePlot(BinaryWriter binWriter, MVSinglePlot mvSP)
        {
            ///////////////////////////////////
            // First of all: name
            binWriter.Write((Int32)MVSinglePlotFid.FID_NAME);
            binWriter.Write(mvSP.name);

            ///////////////////////////////////
            // Second of all: pen
            binWriter.Write((Int32)MVSinglePlotFid.FID_PEN);
            mvSP.mvPen.writeToFile(binWriter);

            ///////////////////////////////////
            // Last of all: legend
            binWriter.Write((Int32)MVSinglePlotFid.FID_LEGEND);
            mvSP.mvLegendData.writeToFile(binWriter);

            ///////////////////////////////////
            // write end ID
            binWriter.Write((Int32)MVSinglePlotFid.FID_END);
        }
    }
}
