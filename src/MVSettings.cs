/*
 * Holds two legend flags for a graphic, with a copy method and the same tagged binary form as the
 * other settings classes: an Int32 tag, a bool value, and FID_END to close the block.
 */
using System;
using System.IO;

namespace MVs2
{
    public class MVSettings
    {
        public enum mvSettingsFid
        {
            FID_LEGEND_VISIBLE = 1,
            FID_LEGEND_FRAME = 2,
            FID_END = 999
        };

        // some graphic settings
        public bool legendVisible;
        public bool legendFrameDraw;


        /*
         * Defines a setting class for graphic settings
         */
        public MVSettings()
        {
            // These defaults (legend hidden, frame drawing on) are what a graphic falls back to
            // whenever MVGraphics.Clear or MVGraphics.readFromFile creates a new MVSettings.
            legendVisible = false;
            legendFrameDraw = true;
        }

        public MVSettings getCopy()
        {
            MVSettings cp = new MVSettings();
            copyTo(cp);

            return cp;
        }
        public void copyTo(MVSettings cp)
        {
            cp.legendVisible = legendVisible;
            cp.legendFrameDraw = legendFrameDraw;
        }

        public void writeToFile(BinaryWriter binWriter)
        {
            ////////////////////////////////
            // Write legend visible
            binWriter.Write((Int32)mvSettingsFid.FID_LEGEND_VISIBLE);
            binWriter.Write(legendVisible);

            ////////////////////////////////
            // Write legend frame draw
            binWriter.Write((Int32)mvSettingsFid.FID_LEGEND_FRAME);
            binWriter.Write(legendFrameDraw);

            ///////////////////////////////////
            // write end ID
            binWriter.Write((Int32)mvSettingsFid.FID_END);
        }
        /// <summary>
        /// Tags may arrive in any order, and missing ones keep their current values. An unknown tag
        /// returns false at once, leaving the stream just past that tag.
        /// </summary>
        public bool readFromFile(BinaryReader binReader)
        {
            mvSettingsFid fid;

            /////////////////////////////////
            // Read plot settings
            fid = (mvSettingsFid)binReader.ReadInt32();
            while (fid != mvSettingsFid.FID_END)
            {
                switch (fid)
                {
                    case mvSettingsFid.FID_END:
                        break;

                    ///////////////////////////
                    // legend visible
                    case mvSettingsFid.FID_LEGEND_VISIBLE:
                        legendVisible = binReader.ReadBoolean();
                        break;

                    ///////////////////////////
                    // legend frame draw
                    case mvSettingsFid.FID_LEGEND_FRAME:
                        legendFrameDraw = binReader.ReadBoolean();
                        break;

                    default:
                        return false;
                }

                fid = (mvSettingsFid)binReader.ReadInt32();
            }
            return true;
        }
    }
}
