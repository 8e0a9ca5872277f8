/*
 * Holds one hydrant as KML.Parse builds it from a map placemark: the parsed name parts, the check
 * state and defects, the sign distances and the coordinates. Program reads Name, Address,
 * DateCheck and IsChecked from it when listing hydrants.
 */
using System;

namespace Gidro
{
    /// <summary>
    /// Гидрант, прочитанный из метки карты
    /// </summary>
    class Hydrant
    {
        public string Name { get; set; }
        public string View { get; set; }
        public int Number { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string Address { get; set; }
        public string Status { get; set; }
        public bool IsGood { get; set; }
        public string Defect { get; set; }
        public DateTime DateCheck { get; set; }
        /// <summary>
        /// IsChecked is false when the placemark's check date is empty, and Program then leaves the
        /// date column blank.
        /// </summary>
        public bool IsChecked { get; set; }
        public string Owner { get; set; }
        public string Placement { get; set; }
        public string Comment { get; set; }
        public string NumberRVK { get; set; }
        public int TDirect { get; set; }
        public int TRigth { get; set; }
        public int TLeft { get; set; }
        public Coo Point { get; set; }
    }
}
