/*
 * Asks the user for a start date, downloads the map data and prints, tab-separated, each hydrant
 * whose last check is before that date. The printing runs in the KML.UpdateData callback, which is
 * set before KML.Download starts so that it is in place when the download raises it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Gidro
{
    static class Program
    {
        /// <summary>
        /// Спрашивает дату начала проверки, загружает карту и выводит гидранты, не проверенные с этой даты
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0) KML.url = args[0];
            Application.EnableVisualStyles();
            DateTime since;
            using (DateSelectForm form = new DateSelectForm())
            {
                if (form.ShowDialog() != DialogResult.OK) return;
                // Drops the time of day, so with 01.03.2024 chosen, a hydrant checked on
                // 15.03.2024 is not printed but one checked on 28.02.2024 is.
                since = form.SelectedDate.Date;
            }
            KML.UpdateData = () =>
            {
                List<Hydrant> list = KML.Parse();
                if (list == null) Console.WriteLine("Нет данных");
                else
                    foreach (Hydrant hyd in list)
                        if (hyd.DateCheck < since)
                            Console.WriteLine(hyd.Name + "\t" + hyd.Address + "\t" + (hyd.IsChecked ? hyd.DateCheck.ToShortDateString() : ""));
                // This runs after both the empty and the listed case, so the process stops either
                // way.
                Application.ExitThread();
            };
            KML.Download();
            // Runs a message loop with no form; the ExitThread call in the callback is the exit
            // written for it.
            Application.Run();
        }
    }
}
