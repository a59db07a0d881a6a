/*
 * Holds a whole document: scalar constants, single plots, the graphic with its coordinate system
 * and settings, and a comment. writeToFile emits a tagged stream of the coordinate system, each
 * scalar, each plot, the settings, the comment and an end tag. readFromFile and AddAndMerge both
 * merge incoming scalars and plots into the existing lists by name. Both cap the lists at
 * Const_MaxConstantsCount and Const_MaxPlotsCount and count rejected entries in a two-element
 * array the caller supplies. getReadInfoStringAboutDroppedObjects turns those counts into a
 * message.
 */
using System;
using System.Collections.Generic;

using MCAnalysis;
using System.IO;

namespace MVs2
{
    public class MVModel
    {
        #region Members and Constants
        /////////////////
        // file identifier
        private enum MVFileFid
        {
            /// <summary>
            /// These tag values are written to files, so changing one makes streams written earlier
            /// unreadable by readFromFile.
            /// </summary>
            FID_MVCOORDSYS = 11,
            FID_MCSCALARDEF = 12,
            FID_MVSINGLEPLOT = 13,
            FID_MVSETTINGS = 14,
            FID_MVCOMMENT = 15,
            FID_MVEND = 999
        };

        // Mathematical Visualizer file format
        public const int Const_MaxConstantsCount = 200;                 // max amount of constants
        public const int Const_MaxPlotsCount = 300;
        /// <summary>
        /// Any droppedObjectsCounter array passed to the methods below must have this many
        /// elements, with scalars at Const_ScalarsIndex and plots at Const_PlotsIndex.
        /// </summary>
        public const int Const_DroppedObjectsArraySize = 2;
        public const int Const_ScalarsIndex = 0;
        public const int Const_PlotsIndex = 1;

        // MVModel contains…
        public List<MVSinglePlot> mvSinglePlotList;
        public List<MCScalar> mcScalarList;
        public MVGraphics mvGraphics;
        public MVComment mvComment;

        #endregion

        #region Functions
        public MVModel()
        {
            mvSinglePlotList = new List<MVSinglePlot>();
            mcScalarList = new List<MCScalar>();
            mvComment = new MVComment();
            mvGraphics = new MVGraphics();
        }

        /////////////////////
        // clears all data
        public void Clear()
        {
            // Everything is reset in place: the lists and mvGraphics stay the same instances, and
            // mvGraphics.Clear keeps its name.
            mvGraphics.Clear();
            mvSinglePlotList.Clear();
            mcScalarList.Clear();
            mvComment.Clear();
        }

        ///////////////////
        // read information from file
        public Boolean readFromFile(BinaryReader binReader, int[] droppedObjectsCounter)
        {
            // Reads tagged entries into this model without clearing it first, so existing scalars
            // and plots stay and incoming ones are merged by name. The drop counters start from
            // the values already in droppedObjectsCounter and grow from there, so a caller can
            // accumulate counts over several files. An unknown tag returns false before the
            // counters are written back, which leaves the array as it was on entry.
            MVFileFid id;
            Boolean noError = true;
            Boolean endOfInfoReached = false;
            // Always true, so during a read an incoming entry always replaces an existing one with
            // the same name.
            Boolean readCopyIfEqual = true;

            // init
            int tmpDroppedPlotsCounter = droppedObjectsCounter[Const_PlotsIndex];
            int tmpDroppedScalarsCounter = droppedObjectsCounter[Const_ScalarsIndex];

            while ((!endOfInfoReached) && noError)
            {

                // read Information ID
                id = (MVFileFid)(binReader.ReadInt32());
                switch (id)
                {

                    //////////////////////////////
                    // read coordsys
                    case MVFileFid.FID_MVCOORDSYS:
                        // Reads into the existing coordinate system, so fields absent from the
                        // stream keep their current values.
                        noError = mvGraphics.cs.readFromFile(binReader);
                        break;
                        
                    //////////////////////////////
                    // read scalar values
                    case MVFileFid.FID_MCSCALARDEF:
                        MCScalar mcScalar = new MCScalar();
                        noError = mcScalar.readFromFile(binReader);
                        if (noError)
                        {
                            // Names are matched with string.Compare, which is case-sensitive, so
                            // "a" and "A" count as different constants.
                            MCScalar foundMCS = mcScalarList.Find(x => string.Compare(x.name, mcScalar.name) == 0);
                            if (foundMCS == null)               // did not found scalar name
                            {
                                // The cap applies only to new names. With 200 constants present, a
                                // new name is counted as dropped, while a known name is still
                                // updated below.
                                if (mcScalarList.Count < Const_MaxConstantsCount)
                                {
                                    mcScalarList.Add(mcScalar);
                                }
                                else
                                {
                                    tmpDroppedScalarsCounter++;

                                }
                            }
                            else                                // found scalar name
                            {
                                // Updates the existing object in place, so it keeps its list
                                // position and every reference to it sees the new values.
                                if (readCopyIfEqual) { mcScalar.copyTo(foundMCS); }    // copy
                                // else skip .. do nothing
                            }
                        }
                        break;

                    //////////////////////////////
                    // read plot definition
                    case MVFileFid.FID_MVSINGLEPLOT:
                        MVSinglePlot mvSP;
                        noError = MVSinglePlot.readMVSinglePlot(binReader, out mvSP);
                        if (noError)
                        {
                            MVSinglePlot foundMVSP = mvSinglePlotList.Find(x => string.Compare(x.name, mvSP.name) == 0);
                            if (foundMVSP == null)        // plot name not found
                            {
                                if (mvSinglePlotList.Count < Const_MaxPlotsCount)
                                {
                                    mvSinglePlotList.Add(mvSP);
                                }
                                else
                                {
                                    tmpDroppedPlotsCounter++;
                                }
                            }
                            else                          // plot name found
                            {
                                if (readCopyIfEqual) // copy
                                {
                                    // Plots are handled differently: the old object is removed and
                                    // the new one appended. A replaced plot therefore moves to the
                                    // end of the list, and references to the old object no longer
                                    // point into the list.
                                    mvSinglePlotList.Remove(foundMVSP);
                                    mvSinglePlotList.Add(mvSP);
                                } 
                                // else skip .. do nothing
                            }
                        }

                        break;

                    //////////////////////////////
                    // read settings
                    case MVFileFid.FID_MVSETTINGS:
                        noError = mvGraphics.mvSettings.readFromFile(binReader);
                        break;

                    //////////////////////////////
                    // read comment
                    case MVFileFid.FID_MVCOMMENT:
                        // Each comment block discards any earlier comment rather than merging with
                        // it, so when there are several blocks only the last one remains.
                        mvComment = new MVComment();    // create a new mvComment, always replace
                        noError = mvComment.readFromFile(binReader);
                        break;
                        
                    //////////////////////////////
                    // END OF INFORMATIONS
                    case MVFileFid.FID_MVEND:
                        endOfInfoReached = true;
                        break;

                    //////////////////////////////
                    // NO INFORMATIONS
                    default:
                        return false;
                }
            }

            // set outputs to parent function
            droppedObjectsCounter[Const_ScalarsIndex] = tmpDroppedScalarsCounter;
            droppedObjectsCounter[Const_PlotsIndex] = tmpDroppedPlotsCounter;

            // return value
            return noError;
        }                    // read MV..File from file

        /////////////////
        // write information to file
        public void writeToFile(BinaryWriter binWriter)
        {
            ///////////////////////////////////
            // Second of all: coordinate system settings
            binWriter.Write((Int32)MVFileFid.FID_MVCOORDSYS);
            // Only the coordinate system and the settings of mvGraphics are written. Its name and
            // plot-name list are not part of this stream.
            mvGraphics.cs.writeToFile(binWriter);

         
            ///////////////////////////////////
            // Third of all: scalar function definition
            foreach (MCScalar mcScalarItem in mcScalarList)
            {
                binWriter.Write((Int32)MVFileFid.FID_MCSCALARDEF);
                mcScalarItem.writeToFile(binWriter);
            }

            ///////////////////////////////////
            // write all MVSinglePlot informations
            foreach (MVSinglePlot mvSinglePlotItem in mvSinglePlotList)
            {
                // Each plot gets its own tag before its data, because readFromFile reads exactly
                // one plot per FID_MVSINGLEPLOT.
                binWriter.Write((Int32)MVFileFid.FID_MVSINGLEPLOT);

                // write MVSinglePlot
                MVSinglePlot.writeMVSinglePlot(binWriter, mvSinglePlotItem);
                
            }

            ///////////////////////////////////
            // write mvSettings
            binWriter.Write((Int32)MVFileFid.FID_MVSETTINGS);
            mvGraphics.mvSettings.writeToFile(binWriter);

            ///////////////////////////////////
            // write mvComment
            binWriter.Write((Int32)MVFileFid.FID_MVCOMMENT);
            mvComment.writeToFile(binWriter);

            ///////////////////////////////////
            // write end ID
            binWriter.Write((Int32)MVFileFid.FID_MVEND);
        }            // write structs to file

        /////////////////////////
        // Add and merge content
        public void AddAndMerge(MVModel mvModelReadIn, int[] droppedObjectsCounter, bool replaceWhenEqualName = true)
        {
            // Merges mvModelReadIn's scalars and plots by the same name rules and caps as
            // readFromFile, but replaceWhenEqualName decides whether an existing name is replaced.
            // Newly added scalars and plots are the read-in model's own objects, not copies, so
            // both models then share them. The coordinate system and settings of this model are
            // left unchanged.
            int tmpDroppedPlotsCounter = droppedObjectsCounter[Const_PlotsIndex];
            int tmpDroppedScalarsCounter = droppedObjectsCounter[Const_ScalarsIndex];

            //////////////////////
            // scalar constants
            foreach (MCScalar mcScalarItem in mvModelReadIn.mcScalarList)
            {
                // The lookup runs against the list as it grows. If mvModelReadIn holds two scalars
                // with one name, the second finds the one just added and, when
                // replaceWhenEqualName is true, copies over it.
                MCScalar mcSclrFnd = mcScalarList.Find(
                    x => string.Compare(x.name, mcScalarItem.name) == 0);

                if (mcSclrFnd == null)
                {
                    // no constant found: add, if space available
                    if (mcScalarList.Count < Const_MaxConstantsCount)
                    {
                        mcScalarList.Add(mcScalarItem);
                    }
                    else
                    {
                        // dropped constants counter
                        tmpDroppedScalarsCounter++;
                    }
                }
                else
                {
                    // constant found: replace?
                    if (replaceWhenEqualName)
                    {
                        // Copies into the found object so it keeps its list position. When
                        // replaceWhenEqualName is false, the existing value stays.
                        mcScalarItem.copyTo(mcSclrFnd);
                    }
                    // else skip .. do nothing
                }
            }

            //////////////////////
            // plots
            foreach (MVSinglePlot mvSPItem in mvModelReadIn.mvSinglePlotList)
            {
                MVSinglePlot mvSPFnd = mvSinglePlotList.Find(
                    x => string.Compare(x.name, mvSPItem.name) == 0);
                // not found: add
                if (mvSPFnd == null)
                {
                    // no plot found: add, when space available
                    if (mvSinglePlotList.Count < Const_MaxPlotsCount)
                    {
                        mvSinglePlotList.Add(mvSPItem);
                    }
                    else
                    {
                        // dropped plots counter
                        tmpDroppedPlotsCounter++;
                    }
                }
                else
                {
                    // plot found: replace?
                    if (replaceWhenEqualName)
                    {
                        // As in readFromFile, a replaced plot moves to the end of the list.
                        mvSinglePlotList.Remove(mvSPFnd);
                        mvSinglePlotList.Add(mvSPItem);
                    }
                    // else skip .. do nothing
                }
            }
            ////////////////////////

            // mvComment: copy lines, add to existing comments
            mvComment.extendBy(mvModelReadIn.mvComment);
            

            // set outputs to parent function
            droppedObjectsCounter[Const_ScalarsIndex] = tmpDroppedScalarsCounter;
            // Counters are written back only here, so the caller's array holds the totals
            // accumulated across this merge.
            droppedObjectsCounter[Const_PlotsIndex] = tmpDroppedPlotsCounter;
        }     // Add and merge

        //////////////////////////
        // Get Read Info string about dropped constants and plots
        public static string getReadInfoStringAboutDroppedObjects(int[] droppedObjectsCounter)
        {
            // Returns an empty string when both counters are zero. Otherwise it adds one German
            // sentence per nonzero counter, each giving the limit and the number dropped and
            // ending in "\r\n\n". Example: counters {3, 0} produce only the constants sentence,
            // with [200] and [3].
            string pStr = string.Empty;

            int tmpDroppedScalarsCounter = droppedObjectsCounter[Const_ScalarsIndex];
            int tmpDroppedPlotsCounter = droppedObjectsCounter[Const_PlotsIndex];

            if (tmpDroppedScalarsCounter > 0)
            {
                pStr += "Die maximale Anzahl von [" + Const_MaxConstantsCount.ToString()
                    + "] Konstanten wurde erreicht! Es wurden [" + tmpDroppedScalarsCounter.ToString()
                    + "] Konstanten nicht übernommen.\r\n\n";
            }

            // Checked independently of the scalar count, so when both counters are positive both
            // sentences appear, constants first.
            if (tmpDroppedPlotsCounter > 0)
            {
                pStr += "Die maximale Anzahl von [" + Const_MaxPlotsCount.ToString()
                    + "] Plots wurde erreicht! Es wurden [" + tmpDroppedPlotsCounter.ToString()
                    + "] Plots nicht übernommen.\r\n\n";
            }
            return pStr;
        }
        #endregion
    }
}
