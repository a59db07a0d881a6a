/*
 * xUnit tests of the document parts on their own. They cover MVGraphics reading and writing, its
 * deep copy and name-based Equals; MVCoordSys grid-line counts on linear and logarithmic axes,
 * differsFrom and reading partial or unknown records; and MVSettings, MVPen and MVLegendData round
 * trips, comparisons and legend placeholder substitution. Reader builds its stream with
 * MVModelTests.Save.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;
using MVs2;
using Xunit;

public class MVPartsTests
{
    private static BinaryReader Reader(Action<BinaryWriter> write)
    {
        return new BinaryReader(MVModelTests.Save(write));
    }

    [Fact]
    public void MVGraphics_SaveAndOpen_CopyIsDeep_EqualsGoesByName()
    {
        MVGraphics mvGraphics = new MVGraphics("g");
        mvGraphics.cs.ymax = 9.0;
        mvGraphics.mvPlotNamesList.AddRange(new[] { "p1", "p2", "p1" });
        mvGraphics.mvSettings.legendVisible = true;

        MVGraphics read = new MVGraphics("other");
        // The stale name and the "other" name must be replaced, not extended, by the read.
        read.mvPlotNamesList.Add("stale");
        Assert.True(read.readFromFile(Reader(mvGraphics.writeToFile)));
        Assert.Equal("g", read.name);
        Assert.Equal(9.0, read.cs.ymax);
        Assert.Equal(new[] { "p1", "p2", "p1" }, read.mvPlotNamesList);
        Assert.True(read.mvSettings.legendVisible);

        // The copy is deep: changing its coordinate system, plot names or settings leaves the
        // original unchanged.
        MVGraphics copy = mvGraphics.getCopy();
        copy.cs.ymax = 1.0;
        copy.mvPlotNamesList.Add("p3");
        copy.mvSettings.legendVisible = false;
        Assert.Equal(9.0, mvGraphics.cs.ymax);
        Assert.Equal(3, mvGraphics.mvPlotNamesList.Count);
        Assert.True(mvGraphics.mvSettings.legendVisible);

        // Equals goes by name only, so the changed copy still equals the original while "h" does
        // not.
        Assert.True(mvGraphics.Equals(copy));
        Assert.False(mvGraphics.Equals(new MVGraphics("h")));
        // A lone 5 is rejected as the graphics record's first ID.
        Assert.False(new MVGraphics().readFromFile(Reader(w => w.Write(5))));
    }

    [Fact]
    public void MVCoordSys_GridLines_LinearAndLogarithmic()
    {
        MVCoordSys cs = new MVCoordSys();
        // The default axes give 12 x grid lines and 6 y grid lines.
        Assert.Equal(12.0, cs.getNrOfGrid_xLines());
        Assert.Equal(6.0, cs.getNrOfGrid_yLines());

        cs.xStyle = MVCoordSys.mvCSStyle.LOGARITHM;
        cs.yStyle = MVCoordSys.mvCSStyle.LOGARITHM;
        cs.grid_xstart = 1.0;
        cs.xmax = 1000.0;
        cs.grid_ystart = 10.0;
        cs.ymax = 1000.0;
        // On logarithmic axes each decade holds 10 lines: 1 to 1000 spans three decades, giving
        // 30, and 10 to 1000 spans two, giving 20; precision is 9 digits.
        Assert.Equal(30.0, cs.getNrOfGrid_xLines(), 9);
        Assert.Equal(20.0, cs.getNrOfGrid_yLines(), 9);

        cs.xmax = 0.0;
        cs.ymax = -1.0;
        // A maximum not above the grid start (0 against 1, -1 against 10) gives -1.
        Assert.Equal(-1.0, cs.getNrOfGrid_xLines());
        Assert.Equal(-1.0, cs.getNrOfGrid_yLines());

        cs = new MVCoordSys { grid_xdelta = 0.0, grid_ydelta = -1.0 };
        // A zero or negative grid step also gives -1.
        Assert.Equal(-1.0, cs.getNrOfGrid_xLines());
        Assert.Equal(-1.0, cs.getNrOfGrid_yLines());
    }

    [Fact]
    public void MVCoordSys_DiffersFrom_AndPartialOrUnknownRecords()
    {
        MVCoordSys cs = new MVCoordSys { labelx = "x", yStyle_dB = true };
        cs.x0[1] = 2.0;
        MVCoordSys copy = cs.getCopy();
        Assert.False(copy.differsFrom(cs));
        // x0 is copied rather than shared, so the original keeps 2.0.
        copy.x0[1] = 3.0;
        Assert.True(copy.differsFrom(cs));
        Assert.Equal(2.0, cs.x0[1]);

        MVCoordSys read = new MVCoordSys();
        Assert.True(read.readFromFile(Reader(cs.writeToFile)));
        Assert.False(read.differsFrom(cs));

        read = new MVCoordSys { labely = "kept" };
        // A record with only some fields sets those fields and leaves every other one at its
        // previous value, here labely "kept" and the default xmin of -20.
        Assert.True(read.readFromFile(Reader(w =>
        {
            w.Write((int)MVCoordSys.mvCSFid.FID_XMAX); w.Write(77.0);
            w.Write((int)MVCoordSys.mvCSFid.FID_YSTYLE_DB); w.Write(true);
            w.Write((int)MVCoordSys.mvCSFid.FID_END);
        })));
        Assert.Equal(77.0, read.xmax);
        Assert.True(read.yStyle_dB);
        Assert.Equal("kept", read.labely);
        Assert.Equal(-20.0, read.xmin);

        // 16 is unknown to the coordinate system, so the read fails even though a value and
        // FID_END follow.
        Assert.False(new MVCoordSys().readFromFile(Reader(w => { w.Write(16); w.Write(1.0); w.Write((int)MVCoordSys.mvCSFid.FID_END); })));
    }

    [Fact]
    public void MVSettingsPenLegend_SaveOpenAndCompare()
    {
        MVSettings mvSettings = new MVSettings { legendVisible = true, legendFrameDraw = false };
        MVSettings readSettings = new MVSettings();
        Assert.True(readSettings.readFromFile(Reader(mvSettings.writeToFile)));
        Assert.True(readSettings.legendVisible);
        Assert.False(readSettings.legendFrameDraw);

        MVPen mvPen = new MVPen("Red", 1.5f, DashStyle.DashDot, MVPen.MVCurveStyle.MVBARS_VERTICAL);
        MVPen readPen = new MVPen();
        // A default pen differs from this one, which shows the read really changed it.
        Assert.True(readPen.isDifferentFrom(mvPen));
        Assert.True(readPen.readFromFile(Reader(mvPen.writeToFile)));
        Assert.False(readPen.isDifferentFrom(mvPen));
        readPen.width = 2.0f;
        Assert.True(readPen.isDifferentFrom(mvPen));

        MVLegendData mvLegend = new MVLegendData(true, "f", 2);
        MVLegendData readLegend = new MVLegendData();
        Assert.True(readLegend.readFromFile(Reader(mvLegend.writeToFile)));
        Assert.False(readLegend.isDifferentFrom(mvLegend));
        readLegend.position = 1;
        Assert.True(readLegend.isDifferentFrom(mvLegend));

        // Every "$y" is replaced and the surrounding spaces are trimmed.
        MVLegendData sub = new MVLegendData(true, " $y and $y ", 0);
        sub.SubstituteYInText("sin(t)");
        Assert.Equal("sin(t) and sin(t)", sub.text);
    }
}
