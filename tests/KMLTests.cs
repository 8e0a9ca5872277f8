/*
 * Tests KML parsing on a sample written to a temporary file, checks null and empty results, and
 * checks that Download raises UpdateData on success and on failure, then reads the downloaded data
 * through Parse() with no argument.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Gidro;
using Xunit;

public class KMLTests
{
    /// <summary>
    /// The first placemark has every field filled, a blank owner and a word instead of a number for
    /// the right distance. The second placemark has a lowercase name, no date and no coordinate
    /// altitude.
    /// </summary>
    const string Placemarks = @"<kml xmlns=""http://www.opengis.net/kml/2.2""><Document>
<Placemark><name>12 пг-150</name><ExtendedData>
<Data name=""описание""><value>у дома</value></Data>
<Data name=""Улица (наименование объекта)""><value>ул. Ленина, 5</value></Data>
<Data name=""Техническое состояние""><value>Исправно.</value></Data>
<Data name=""Характер неисправности""><value>нет</value></Data>
<Data name=""Дата последней проверки""><value>15.03.2024</value></Data>
<Data name=""Принадлежность""><value></value></Data>
<Data name=""Место нахождения таблички""><value>на стене</value></Data>
<Data name=""Примечание""><value>№45 у забора</value></Data>
<Data name=""Расстояние от таблички прямо""><value>3</value></Data>
<Data name=""Расстояние от таблички вправо""><value>два</value></Data>
<Data name=""Расстояние от таблички влево""><value>4</value></Data>
</ExtendedData><Point><coordinates>37.5,55.25,0</coordinates></Point></Placemark>
<Placemark><name>7 ПВ-100</name><ExtendedData>
<Data name=""Техническое состояние""><value>Визуально исправен</value></Data>
<Data name=""Дата последней проверки""><value></value></Data>
<Data name=""Принадлежность""><value>Водоканал</value></Data>
</ExtendedData><Point><coordinates>38,56</coordinates></Point></Placemark>
</Document></kml>";

    /// <summary>
    /// Each call leaves a new temporary file behind.
    /// </summary>
    static string Write(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void ParseReadsEachPlacemark()
    {
        // Fixes the culture so that reading the date 15.03.2024 does not depend on the machine's
        // settings.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
        var list = KML.Parse(Write(Placemarks));

        Assert.Equal(2, list.Count);
        var h = list[0];
        // For the name "12 пг-150", the expected result is the upper-cased name, the letters
        // before the dash, the leading number and the part after the dash.
        Assert.Equal(("12 ПГ-150", "ПГ", 12, "150"), (h.Name, h.View, h.Number, h.Type));
        Assert.Equal(("у дома", "ул. Ленина, 5", "ИСПРАВЕН", "нет", "на стене", "№45 у забора"),
            (h.Description, h.Address, h.Status, h.Defect, h.Placement, h.Comment));
        // An empty owner value is expected to turn into this default text.
        Assert.Equal("собственник не определен", h.Owner);
        // The expected RVK number is the digits after "№" in the comment.
        Assert.Equal("45", h.NumberRVK);
        // "два" is not a number, so the right distance is expected to be 0.
        Assert.Equal((3, 0, 4), (h.TDirect, h.TRigth, h.TLeft));
        Assert.True(h.IsGood);
        Assert.True(h.IsChecked);
        Assert.Equal(new DateTime(2024, 3, 15), h.DateCheck);
        Assert.Equal((37.5, 55.25), (h.Point.Lon, h.Point.Lat));

        h = list[1];
        Assert.Equal(("ПВ", 7, "100"), (h.View, h.Number, h.Type));
        Assert.Equal("ИСПРАВЕН", h.Status);
        Assert.True(h.IsGood);
        Assert.False(h.IsChecked);
        Assert.Equal("Водоканал", h.Owner);
        Assert.Equal((38.0, 56.0), (h.Point.Lon, h.Point.Lat));
    }

    [Fact]
    public void ParseGivesNullForNoDataAndEmptyListForNoPlacemark()
    {
        // A missing file and a file that is not XML both give null, while a valid document with no
        // placemarks gives an empty list.
        Assert.Null(KML.Parse(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())));
        Assert.Null(KML.Parse(Write("not xml")));
        Assert.Empty(KML.Parse(Write(@"<kml xmlns=""http://www.opengis.net/kml/2.2""><Document/></kml>")));
    }

    [Fact]
    public void DownloadRaisesUpdateDataOnSuccessAndFailure()
    {
        var done = new ManualResetEventSlim();
        KML.UpdateData = () => done.Set();
        try
        {
            // Reads a file named kml from the test output folder, which this test expects to hold
            // three placemarks.
            KML.url = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "kml")).AbsoluteUri;
            KML.Download();
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(3, KML.Parse().Count);

            done.Reset();
            KML.url = new Uri(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).AbsoluteUri;
            KML.Download();
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            // The missing file still raises UpdateData, and the data left behind parses to null.
            Assert.Null(KML.Parse());
        }
        finally
        {
            // The callback is static, so it is cleared to keep later Download calls from setting
            // this test's event.
            KML.UpdateData = null;
        }
    }
}
