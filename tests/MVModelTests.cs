/*
 * xUnit tests of MVModel as a whole document. They cover writing and reading back through an
 * in-memory stream, reading into a document that already holds entries, the caps on constants and
 * plots with their dropped-entry counters, rejection of unknown field IDs at each nesting level,
 * AddAndMerge with and without replacement, the dropped-entries message and Clear. Save, Plot and
 * Open build the streams and plots, while Full and Extra build a document at both caps and a small
 * one that pushes past them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using MCAnalysis;
using MVs2;
using Xunit;

public class MVModelTests
{
    ///////////////////////////
    // helpers: build a document and save or open it in memory
    internal static MemoryStream Save(Action<BinaryWriter> write)
    {
        MemoryStream ms = new MemoryStream();
        // The writer is left undisposed because disposing a BinaryWriter closes the MemoryStream
        // the caller still has to read.
        BinaryWriter binWriter = new BinaryWriter(ms);
        write(binWriter);
        // Flushing before rewinding makes sure every buffered byte has reached the stream.
        binWriter.Flush();
        // Rewinding lets the reader start at the first field ID.
        ms.Position = 0;
        return ms;
    }

    /// <summary>
    /// Plots differ only by name and pen color, with "Blue" as the default, so a test can tell
    /// which instance survived a read or merge.
    /// </summary>
    private static MVSinglePlot Plot(string name, string color = "Blue")
    {
        MVSinglePlot mvSP = new MVSinglePlot { name = name };
        mvSP.mvPen.color = color;
        return mvSP;
    }

    private static Boolean Open(MVModel into, MVModel from, int[] dropped)
    {
        // from.writeToFile is passed as the write action, so the stream holds exactly what one
        // save produces.
        return into.readFromFile(new BinaryReader(Save(from.writeToFile)), dropped);
    }

    [Fact]
    public void SaveAndOpen_GivesBackTheDocument()
    {
        MVModel mvModel = new MVModel();
        mvModel.mvGraphics.cs.xmax = 55.0;
        mvModel.mvGraphics.cs.labely = "u [V]";
        mvModel.mcScalarList.Add(new MCScalar { name = "a", value = 1.5 });
        mvModel.mcScalarList.Add(new MCScalar { name = "b", value = -2.0 });
        mvModel.mvSinglePlotList.Add(Plot("p1", "Red"));
        MVSinglePlot p2 = Plot("p2");
        p2.mvPen = new MVPen("Green", 2.5f, DashStyle.Dot, MVPen.MVCurveStyle.MVCIRCLES);
        p2.mvLegendData = new MVLegendData(true, "cos", 3);
        mvModel.mvSinglePlotList.Add(p2);
        mvModel.mvGraphics.mvSettings.legendVisible = true;
        mvModel.mvGraphics.mvSettings.legendFrameDraw = false;
        mvModel.mvComment.lines.AddRange(new[] { "first", "second", "third" });

        MVModel read = new MVModel();
        int[] dropped = new int[MVModel.Const_DroppedObjectsArraySize];
        Assert.True(Open(read, mvModel, dropped));

        // differsFrom returns false when both coordinate systems hold the same values.
        Assert.False(read.mvGraphics.cs.differsFrom(mvModel.mvGraphics.cs));
        Assert.Equal(new[] { "a", "b" }, read.mcScalarList.ConvertAll(x => x.name));
        Assert.Equal(new[] { 1.5, -2.0 }, read.mcScalarList.ConvertAll(x => x.value));
        Assert.Equal(new[] { "p1", "p2" }, read.mvSinglePlotList.ConvertAll(x => x.name));
        Assert.Equal("Red", read.mvSinglePlotList[0].mvPen.color);
        Assert.False(read.mvSinglePlotList[1].mvPen.isDifferentFrom(p2.mvPen));
        Assert.False(read.mvSinglePlotList[1].mvLegendData.isDifferentFrom(p2.mvLegendData));
        Assert.True(read.mvGraphics.mvSettings.legendVisible);
        Assert.False(read.mvGraphics.mvSettings.legendFrameDraw);
        Assert.Equal(mvModel.mvComment.lines, read.mvComment.lines);
        // Index 0 counts dropped constants and index 1 dropped plots; neither cap is reached here,
        // so both stay zero.
        Assert.Equal(new[] { 0, 0 }, dropped);
    }

    [Fact]
    public void Open_IntoDocumentWithEntries_CopiesConstantsAndMovesReplacedPlotsToTheEnd()
    {
        MVModel mvModel = new MVModel();
        MCScalar held = new MCScalar { name = "a", value = 1.0 };
        mvModel.mcScalarList.Add(held);
        mvModel.mvSinglePlotList.Add(Plot("p1"));
        mvModel.mvSinglePlotList.Add(Plot("p2"));
        mvModel.mvComment.lines.Add("old");

        MVModel file = new MVModel();
        file.mcScalarList.Add(new MCScalar { name = "a", value = 7.0 });
        file.mvSinglePlotList.Add(Plot("p1", "Red"));
        file.mvComment.lines.Add("new");

        Assert.True(Open(mvModel, file, new int[MVModel.Const_DroppedObjectsArraySize]));
        // The same MCScalar object is kept and only its value is overwritten from the file, so the
        // caller's reference sees 7.0.
        Assert.Same(held, Assert.Single(mvModel.mcScalarList));
        Assert.Equal(7.0, held.value);
        // The replaced p1 is removed and the read one appended, so p2 moves to the front.
        Assert.Equal(new[] { "p2", "p1" }, mvModel.mvSinglePlotList.ConvertAll(x => x.name));
        Assert.Equal("Red", mvModel.mvSinglePlotList[1].mvPen.color);
        // Reading replaces the comment, whereas AddAndMerge below extends it.
        Assert.Equal(new[] { "new" }, mvModel.mvComment.lines);
    }

    private static MVModel Full()
    {
        MVModel mvModel = new MVModel();
        // Both lists are filled to exactly their caps, so any entry with a new name must be
        // dropped.
        for (int i = 0; i < MVModel.Const_MaxConstantsCount; i++)
        {
            mvModel.mcScalarList.Add(new MCScalar { name = "c" + i });
        }
        for (int i = 0; i < MVModel.Const_MaxPlotsCount; i++)
        {
            mvModel.mvSinglePlotList.Add(Plot("p" + i));
        }
        return mvModel;
    }

    private static MVModel Extra()
    {
        MVModel extra = new MVModel();
        extra.mcScalarList.Add(new MCScalar { name = "new1" });
        extra.mcScalarList.Add(new MCScalar { name = "new2" });
        // c0 matches an existing name, so it replaces that entry's value instead of being counted
        // as dropped.
        extra.mcScalarList.Add(new MCScalar { name = "c0", value = 5.0 });
        extra.mvSinglePlotList.Add(Plot("new"));
        return extra;
    }

    [Fact]
    public void Open_PastTheCaps_CountsDroppedEntriesOnTopOfTheGivenCounts()
    {
        MVModel mvModel = Full();
        // The counters start at 1 to show that they are added to: new1 and new2 raise constants
        // from 1 to 3, and plot "new" raises plots from 1 to 2.
        int[] dropped = { 1, 1 };
        Assert.True(Open(mvModel, Extra(), dropped));
        Assert.Equal(new[] { 3, 2 }, dropped);
        Assert.Equal(MVModel.Const_MaxConstantsCount, mvModel.mcScalarList.Count);
        Assert.Equal(5.0, mvModel.mcScalarList[0].value);
        Assert.Equal(MVModel.Const_MaxPlotsCount, mvModel.mvSinglePlotList.Count);
    }

    [Theory]
    [InlineData(16)]                    // unknown ID in the document
    [InlineData(13, 2, 7)]              // unknown ID inside a plot's pen
    [InlineData(13, 3, 9)]              // unknown ID inside a plot's legend
    [InlineData(13, 4)]                 // unknown ID inside a plot
    [InlineData(15, 2)]                 // unknown ID inside the comment
    [InlineData(11, 16)]                // unknown ID inside the coordinate system
    [InlineData(14, 3)]                 // unknown ID inside the settings
    public void Open_UnknownFieldId_ReturnsFalse(params int[] ids)
    {
        MemoryStream ms = Save(w => { foreach (int id in ids) { w.Write(id); } });
        Assert.False(new MVModel().readFromFile(new BinaryReader(ms), new int[MVModel.Const_DroppedObjectsArraySize]));
    }

    [Fact]
    public void AddAndMerge_AddsReplacesOrKeepsByName_ExtendsTheComment()
    {
        // The same merge is run once replacing and once keeping same-named entries.
        foreach (bool replace in new[] { true, false })
        {
            MVModel mvModel = new MVModel();
            mvModel.mcScalarList.Add(new MCScalar { name = "a", value = 1.0 });
            mvModel.mvSinglePlotList.Add(Plot("p1"));
            mvModel.mvSinglePlotList.Add(Plot("p2"));
            mvModel.mvComment.lines.Add("mine");

            MVModel other = new MVModel();
            other.mcScalarList.Add(new MCScalar { name = "a", value = 2.0 });
            other.mcScalarList.Add(new MCScalar { name = "b", value = 3.0 });
            other.mvSinglePlotList.Add(Plot("p1", "Red"));
            other.mvComment.lines.Add("theirs");

            int[] dropped = new int[MVModel.Const_DroppedObjectsArraySize];
            // New names are appended in both modes; with replace true a same-named plot is removed
            // and the incoming one appended, as with reading.
            mvModel.AddAndMerge(other, dropped, replace);

            Assert.Equal(new[] { "a", "b" }, mvModel.mcScalarList.ConvertAll(x => x.name));
            Assert.Equal(replace ? 2.0 : 1.0, mvModel.mcScalarList[0].value);
            Assert.Equal(replace ? new[] { "p2", "p1" } : new[] { "p1", "p2" },
                mvModel.mvSinglePlotList.ConvertAll(x => x.name));
            Assert.Equal(replace ? "Red" : "Blue", mvModel.mvSinglePlotList.Find(x => x.name == "p1").mvPen.color);
            // The other document's comment lines follow the own lines in both modes.
            Assert.Equal(new[] { "mine", "theirs" }, mvModel.mvComment.lines);
            Assert.Equal(new[] { 0, 0 }, dropped);
        }
    }

    [Fact]
    public void AddAndMerge_PastTheCaps_CountsDroppedEntries()
    {
        MVModel mvModel = Full();
        int[] dropped = new int[MVModel.Const_DroppedObjectsArraySize];
        // Called without the third argument, the merge still replaces c0 here, and the counters
        // get 2 constants and 1 plot.
        mvModel.AddAndMerge(Extra(), dropped);
        Assert.Equal(new[] { 2, 1 }, dropped);
        Assert.Equal(5.0, mvModel.mcScalarList[0].value);
    }

    [Fact]
    public void GetReadInfoString_NamesEachKindThatWasDropped()
    {
        // Each non-zero counter adds a part for its kind containing its count in brackets; a zero
        // counter adds nothing.
        Assert.Equal(string.Empty, MVModel.getReadInfoStringAboutDroppedObjects(new[] { 0, 0 }));
        string scalars = MVModel.getReadInfoStringAboutDroppedObjects(new[] { 4, 0 });
        Assert.Contains("[200] Konstanten", scalars);
        Assert.Contains("[4] Konstanten", scalars);
        Assert.DoesNotContain("Plots", scalars);
        string plots = MVModel.getReadInfoStringAboutDroppedObjects(new[] { 0, 3 });
        Assert.Contains("[300] Plots", plots);
        Assert.Contains("[3] Plots", plots);
        Assert.DoesNotContain("Konstanten", plots);
    }

    [Fact]
    public void Clear_KeepsTheGraphicsNameAndResetsAllElse()
    {
        MVModel mvModel = new MVModel();
        mvModel.mvGraphics.name = "g";
        mvModel.mvGraphics.cs.xmin = 3.0;
        mvModel.mvGraphics.mvPlotNamesList.Add("p1");
        mvModel.mvGraphics.mvSettings.legendVisible = true;
        mvModel.mcScalarList.Add(new MCScalar { name = "a" });
        mvModel.mvSinglePlotList.Add(Plot("p1"));
        mvModel.mvComment.lines.Add("line");

        // Clear resets everything except the graphics name, as the asserts check one by one.
        mvModel.Clear();

        Assert.Equal("g", mvModel.mvGraphics.name);
        Assert.False(mvModel.mvGraphics.cs.differsFrom(new MVCoordSys()));
        Assert.Empty(mvModel.mvGraphics.mvPlotNamesList);
        Assert.False(mvModel.mvGraphics.mvSettings.legendVisible);
        Assert.Empty(mvModel.mcScalarList);
        Assert.Empty(mvModel.mvSinglePlotList);
        Assert.Empty(mvModel.mvComment.lines);
    }
}
