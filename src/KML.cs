/*
 * Downloads a KML export from a Google Maps URL to a local file and turns its Placemark elements
 * into Hydrant objects. Download starts an asynchronous fetch and, when it completes, raises
 * UpdateData so subscribers can call Parse, which reads the same file name. Parse walks each
 * Placemark's children: the name yields view, number and type, ExtendedData pairs are mapped by
 * their Russian field names in parseData, and Point yields longitude and latitude.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;

namespace Gidro
{

    static class KML
    {
        /// <summary>
        /// Relative path, so it resolves against the process's current directory; Download writes
        /// it and the parameterless Parse reads it.
        /// </summary>
        static string filename = "aocc.kml";
        internal static string url = "https://www.google.com/maps/d/kml?forcekml=1&mid=MAP_ID_PLACEHOLDER&lid=LAYER_ID_PLACEHOLDER";

        /// <summary>
        ///  генератор события загрузки данных
        /// </summary>
        public static UpdateDataHandler UpdateData = null;

        public static bool Download()
        {
            using (WebClient wc = new WebClient())
            {
                // The handler ignores the event arguments, so subscribers are notified on every
                // completion, including failed or cancelled transfers.
                wc.DownloadFileCompleted += Wc_DownloadFileCompleted;
                wc.DownloadFileAsync(new Uri(url), filename);
            }
            return true;
        }

        private static void Wc_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (UpdateData != null) UpdateData();
        }

        public static List<Hydrant> Parse()
        {
            return Parse(filename);
        }

        /// <summary>
        /// Парсит данные из кмл файла
        /// </summary>
        public static List<Hydrant> Parse(string filename)
        {
            // A missing or unloadable file gives null, while a loaded file with no Placemarks
            // gives an empty list, so callers can tell the two apart.
            if (!System.IO.File.Exists(filename)) return null;
            
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(filename);
            }
            catch (Exception ) { return null; }
            List<Hydrant> list = new List<Hydrant>();

            XmlNamespaceManager nmsManager = new XmlNamespaceManager(doc.NameTable);
            // SelectSingleNode needs this prefix to match elements in the KML default namespace;
            // GetElementsByTagName below matches by name and works without it.
            nmsManager.AddNamespace("kml", "http://www.opengis.net/kml/2.2");

            XmlElement root = doc.DocumentElement;
            if (root == null) return list;
            // Finds Placemarks at any depth, including those nested in Folder elements.
            XmlNodeList nodes = root.GetElementsByTagName("Placemark");
            foreach (XmlElement item in nodes)
            {
                // A row is added for every Placemark, even when none of its children match.
                Hydrant row = new Hydrant();
                
                foreach (XmlNode xmlNode in item.ChildNodes)
                {
                    if (xmlNode.Name == "name")
                    {
                        // For example " 12 пг-150 " becomes "12 ПГ-150", splits on "ПГ" into "12 "
                        // and "-150", giving Number 12 and Type "150". If both views occur, ПВ is
                        // checked last and overwrites the result; an unparsable prefix leaves
                        // Number at 0.
                        string s = xmlNode.InnerText.Trim().ToUpper();
                        row.Name = s;

                        List<string> views = new List<string>();
                        views.Add("ПГ");
                        views.Add("ПВ");
                        foreach (var view in views)
                            if (s.Contains(view))
                            {
                                row.View = view;
                                string[] parse = s.Split(new string[] { view }, StringSplitOptions.None);
                                int n = 0;
                                int.TryParse(parse[0].Trim(), out n);
                                row.Number = n;
                                // When the view text occurs more than once the split has more than
                                // two parts and Type is left unset.
                                if (parse.Length == 2) row.Type = parse[1].Trim().Replace(" ", "").TrimStart('-');
                            }
                    }
                    if (xmlNode.Name == "ExtendedData")
                    {
                        foreach (XmlNode extData in xmlNode.ChildNodes)
                        {
                            // Each child is expected to carry a name attribute and a first child
                            // holding the value.
                            var name = extData.Attributes["name"].Value.Trim();
                            var value = extData.FirstChild.InnerText.Trim();
                            parseData(name, value, ref row);
                        }
                    }
                    if (xmlNode.Name == "Point")
                    {
                        XmlNode xmlCoo = xmlNode.SelectSingleNode("kml:coordinates", nmsManager);
                        if (xmlCoo != null)
                        {
                            // KML coordinates are "lon,lat[,alt]", so "37.61,55.75,0" gives Lon
                            // 37.61 and Lat 55.75; the invariant culture keeps the dot as decimal
                            // separator whatever the system locale.
                            string[] parse = xmlCoo.InnerText.Trim().Split(',');
                            if (parse.Length > 1)
                            {
                                Coo coo = new Coo();
                                coo.Lon = double.Parse(parse[0].Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                coo.Lat = double.Parse(parse[1].Trim(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                row.Point = coo;
                            }
                        }
                    }
                }
                
                list.Add(row);
            }

            return list;
        }

        /// <summary>
        /// Преобразовывает пару Имя-Значение
        /// </summary>
        private static void parseData(string name, string value, ref Hydrant hyd)
        {
            // Field names not listed here are ignored.
            switch (name)
            {
                case "описание":
                    hyd.Description = value;
                    break;

                case "Улица (наименование объекта)":
                    hyd.Address = value;
                    break;

                case "Техническое состояние":
                    // "Исправно визуально." becomes "ИСПРАВНО ВИЗУАЛЬНО", then "ИСПРАВЕН
                    // ВИЗУАЛЬНО", then "ИСПРАВЕН", which sets IsGood.
                    value = value.ToUpper().TrimEnd('.');
                    value = value.Replace("ИСПРАВНО", "ИСПРАВЕН"); // грамматика :(
                    value = value.Replace("ВИЗУАЛЬНО", "").Trim();       //  лишнее слово
                    hyd.Status = value;
                    hyd.IsGood = value == "ИСПРАВЕН";
                    break;

                case "Характер неисправности":
                    hyd.Defect = value;
                    break;

                case "Дата последней проверки":
                    DateTime dt = DateTime.MinValue;
                    // Parsing uses the current culture; an empty or unparsable value leaves
                    // MinValue, which marks the hydrant as not checked.
                    DateTime.TryParse(value, out dt);
                    hyd.DateCheck = dt;
                    hyd.IsChecked = !(dt.Date == DateTime.MinValue.Date);
                    break;

                case "Принадлежность":
                    if (value.Length == 0)
                        hyd.Owner = "собственник не определен";
                    else
                        hyd.Owner = value;
                    break;

                case "Место нахождения таблички":
                    hyd.Placement = value;
                    break;

                case "Примечание":
                    hyd.Comment = value;
                    // Splits on whitespace, so "№123 near gate" gives NumberRVK "123"; an empty
                    // value yields one empty part, which the length checks guard.
                    string[] parse = value.Split();
                    if (parse.Length > 0 && parse[0].Length > 0 && parse[0][0] == '№')
                        hyd.NumberRVK = parse[0].TrimStart('№');
                    break;

                case "Расстояние от таблички прямо":
                    // Unparsable distances are stored as 0.
                    int m = 0;
                    int.TryParse(value, out m);
                    hyd.TDirect = m;
                    break;
                case "Расстояние от таблички вправо":
                     int r = 0;
                    int.TryParse(value, out r);
                    hyd.TRigth = r;
                    break;
                case "Расстояние от таблички влево":
                     int l = 0;
                    int.TryParse(value, out l);
                    hyd.TLeft = l;
                    break;
            }
        }
    }
}
