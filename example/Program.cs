/*
 * Builds a document with two named constants, axis settings, two plots with pens and legends,
 * legend settings and a two-line comment, and writes it with writeToFile to the file named by the
 * single argument. It then reads the file into a fresh MVModel and prints what came back.
 * readFromFile needs a counter array sized by Const_DroppedObjectsArraySize, and the last print
 * reports from those counters. The exit code is 1 on wrong usage or a failed read, otherwise 0.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;
using MCAnalysis;
using MVs2;

// Saves a small document to the file given as the only argument, opens it again and prints it.
if (args.Length != 1)
{
    Console.WriteLine("usage: example FILE");
    return 1;
}

///////////////////////////
// build a document
MVModel mvModel = new MVModel();
mvModel.mvGraphics.cs.labelx = "t [s]";
mvModel.mvGraphics.cs.labely = "y [m]";
mvModel.mvGraphics.cs.xmax = 60.0;
mvModel.mvGraphics.cs.ymin = -2.0;
mvModel.mvGraphics.cs.ymax = 2.0;
mvModel.mvGraphics.cs.grid_ystart = -2.0;
mvModel.mvGraphics.cs.grid_ydelta = 0.5;
mvModel.mcScalarList.Add(new MCScalar { name = "a", value = 1.5 });
mvModel.mcScalarList.Add(new MCScalar { name = "w", value = 0.25 });
// Each row holds a plot name, a formula and a pen color name; the formula only ends up in the
// legend text.
string[,] plotDefs = { { "sine", "a*sin(w*t)", "Red" }, { "cosine", "a*cos(w*t)", "Green" } };
for (int i = 0; i < plotDefs.GetLength(0); i++)
{
    MVSinglePlot mvSP = new MVSinglePlot { name = plotDefs[i, 0] };
    // Row i gets width 1 + i (1, then 2), a solid pen for the first row and a dashed one for the
    // second, and the curve styles whose numeric values are 0 and 1.
    mvSP.mvPen = new MVPen(plotDefs[i, 2], 1 + i, i == 0 ? DashStyle.Solid : DashStyle.Dash, (MVPen.MVCurveStyle)i);
    mvSP.mvLegendData = new MVLegendData(true, "y = $y", i);
    // Every "$y" in the template is replaced by the formula, so the first legend reads "y =
    // a*sin(w*t)".
    mvSP.mvLegendData.SubstituteYInText(plotDefs[i, 1]);
    mvModel.mvSinglePlotList.Add(mvSP);
}
mvModel.mvGraphics.mvSettings.legendVisible = true;
mvModel.mvGraphics.mvSettings.legendFrameDraw = false;
mvModel.mvComment.lines.Add("Two oscillations of amplitude a.");
mvModel.mvComment.lines.Add("Angular frequency w.");

///////////////////////////
// save it
using (BinaryWriter binWriter = new BinaryWriter(File.Create(args[0])))
{
    // Disposing the writer at the end of the using block flushes and closes the file before it is
    // opened again below.
    mvModel.writeToFile(binWriter);
}

///////////////////////////
// open it into a new document
MVModel mvModelRead = new MVModel();
// The counters start at zero because readFromFile adds to them rather than resetting them.
int[] droppedObjectsCounter = new int[MVModel.Const_DroppedObjectsArraySize];
using (BinaryReader binReader = new BinaryReader(File.OpenRead(args[0])))
{
    // On false the partly filled mvModelRead is abandoned and nothing is printed.
    if (!mvModelRead.readFromFile(binReader, droppedObjectsCounter))
    {
        Console.WriteLine("could not read " + args[0]);
        return 1;
    }
}

///////////////////////////
// print what it holds
foreach (MCScalar mcScalar in mvModelRead.mcScalarList)
{
    Console.WriteLine("constant " + mcScalar.name + " = " + mcScalar.value);
}
foreach (MVSinglePlot mvSP in mvModelRead.mvSinglePlotList)
{
    Console.WriteLine("plot " + mvSP.name + ": pen " + mvSP.mvPen.color + ", width " + mvSP.mvPen.width + ", "
        + mvSP.mvPen.dashStyle + ", " + mvSP.mvPen.curveStyle + "; legend \"" + mvSP.mvLegendData.text + "\"");
}
MVCoordSys cs = mvModelRead.mvGraphics.cs;
// Grid line counts are computed from the axis settings rather than stored; the tests show -1 for
// an invalid range or step.
Console.WriteLine("axes: x \"" + cs.labelx + "\" with " + cs.getNrOfGrid_xLines() + " grid lines, y \"" + cs.labely
    + "\" with " + cs.getNrOfGrid_yLines() + " grid lines");
Console.WriteLine("legend visible: " + mvModelRead.mvGraphics.mvSettings.legendVisible
    + ", frame: " + mvModelRead.mvGraphics.mvSettings.legendFrameDraw);
foreach (string line in mvModelRead.mvComment.lines)
{
    Console.WriteLine("comment: " + line);
}
MVVersionNumber f = MVUpwardPortables.mvVersionNumber_currentFileFormat;
MVVersionNumber c = MVUpwardPortables.mvVersionNumber_currentCode;
Console.WriteLine("file format " + f.major + "." + f.minor + "." + f.build + "." + f.revision
    + ", code " + c.major + "." + c.minor + "." + c.build + "." + c.revision);
// When both counters are zero the string is empty, so nothing extra is printed.
Console.Write(MVModel.getReadInfoStringAboutDroppedObjects(droppedObjectsCounter));
return 0;
