/*
 * Groups one graphic's name, coordinate system, list of plot names and legend settings, with deep
 * copy, reset and a tagged binary format. writeToFile emits the name, then the nested MVCoordSys
 * block, one MVPLOTNAMES entry per plot name, the nested MVSettings block and finally MVEND.
 * readFromFile first resets every member and then fills them from whatever tags follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace MVs2
{
    /// <summary>
    /// Equality checks only name, through string.Compare, so two graphics with the same name are
    /// equal even if their plots or coordinate systems differ. List&lt;T&gt; methods such as
    /// Contains and IndexOf use this comparison.
    /// </summary>
    public class MVGraphics : IEquatable<MVGraphics>
    {
        // define a file format for graphics
        private enum MVFileFid
        {
            MVNAME = 1,
            MVCOORDSYS=2,
            MVPLOTNAMES = 3,
            MVSETTINGS = 4,
            MVEND = 999
        };


        // several member variables
        public string name;
        public MVCoordSys cs;
        public List<string> mvPlotNamesList;
        public MVSettings mvSettings;



        /*
         * Defines graphic list as a class
         */
        public MVGraphics() : this(string.Empty) { }
        public MVGraphics(string n) 
        {
            name = n;
            cs = new MVCoordSys();
            mvPlotNamesList = new List<string>();
            mvSettings = new MVSettings();
        }

        public MVGraphics getCopy()
        {
            MVGraphics mvGraphicsItem_new = new MVGraphics();
            copyTo(mvGraphicsItem_new);

            return mvGraphicsItem_new;
        }

        /// <summary>
        /// Makes a deep copy: cs and mvSettings are copied into new objects and the plot-name list
        /// is a new list, so later changes to either instance never reach the other. Members that
        /// are null stay null in the copy.
        /// </summary>
        public void copyTo(MVGraphics cp)
        {
            cp.name = name;
            if (cs != null) { cp.cs = cs.getCopy(); } else { cp.cs = null; }
            if (mvPlotNamesList != null) { cp.mvPlotNamesList = new List<string>(mvPlotNamesList); } else { cp.mvPlotNamesList = null; }
            if (mvSettings != null) { cp.mvSettings = mvSettings.getCopy(); } else { cp.mvSettings = null; }
        }

        public bool Equals(MVGraphics right)
        {
            return (string.Compare(this.name, right.name) == 0);
        }


        /// <summary>
        /// Keeps name and the existing list object, which is emptied in place, so anyone holding
        /// that list sees it empty. cs and mvSettings are replaced by new default instances.
        /// </summary>
        public void Clear()
        {
            cs = new MVCoordSys();
            mvPlotNamesList.Clear();
            mvSettings = new MVSettings();
        }

        /// <summary>
        /// Unlike MVCoordSys.readFromFile, this starts from defaults, so anything missing from the
        /// stream is reset rather than kept. Plot names are appended in stream order, one per
        /// MVPLOTNAMES tag, duplicates included. A nested read that returns false ends the loop
        /// with false; an unknown tag returns false at once.
        /// </summary>
        public Boolean readFromFile(BinaryReader binReader)
        {
            MVFileFid id;

            // set everything to default first
            name = string.Empty;
            cs = new MVCoordSys();
            mvPlotNamesList = new List<string>();
            mvSettings = new MVSettings();

            Boolean noError = true;
            Boolean endOfInfoReached = false;
            while ((noError) && (!endOfInfoReached))
            {

                // read Information ID
                id = (MVFileFid)(binReader.ReadInt32());
                switch (id)
                {

                    //////////////////////////////
                    // read name
                    case MVFileFid.MVNAME:
                        name = binReader.ReadString();
                        break;


                    //////////////////////////////
                    // read coordsys
                    case MVFileFid.MVCOORDSYS:
                        // The nested read consumes the block up to its own FID_END, so the outer
                        // loop resumes on the next outer tag.
                        noError = cs.readFromFile(binReader);
                        break;

                    //////////////////////////////
                    // read plot names
                    case MVFileFid.MVPLOTNAMES:
                        mvPlotNamesList.Add(binReader.ReadString());
                        break;

                    //////////////////////////////
                    // read settings
                    case MVFileFid.MVSETTINGS:
                        noError = mvSettings.readFromFile(binReader);
                        break;

                    //////////////////////////////
                    // END OF INFORMATIONS
                    case MVFileFid.MVEND:
                        endOfInfoReached = true;
                        break;

                    //////////////////////////////
                    // UNKNOWN ID
                    default:
                        return false;
                }
            }
            return noError;
        }                                      // read graphics info from file

        /// <summary>
        /// name, cs and mvSettings must all be non-null here. Each nested block ends with its own
        /// end tag, and the outer MVEND follows them.
        /// </summary>
        public void writeToFile(BinaryWriter binWriter)
        {

            ///////////////////////////////////
            // First of all: name
            binWriter.Write((Int32)MVFileFid.MVNAME);
            binWriter.Write(name);

            ///////////////////////////////////
            // Second of all: graphic coordinate settings
            binWriter.Write((Int32)MVFileFid.MVCOORDSYS);
            cs.writeToFile(binWriter);

            ///////////////////////////////////
            // Third of all: plot name string
            foreach (String s in mvPlotNamesList) 
            {
                binWriter.Write((Int32)MVFileFid.MVPLOTNAMES);
                binWriter.Write(s);
            }

            ///////////////////////////////////
            // Last of all: plot settings
            binWriter.Write((Int32)MVFileFid.MVSETTINGS);
            mvSettings.writeToFile(binWriter);
                                                         
            ///////////////////////////////////
            // write end ID
            binWriter.Write((Int32)MVFileFid.MVEND);
        }                                       // write graphics info to file
    }
}
