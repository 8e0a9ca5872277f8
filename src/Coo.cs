namespace Gidro
{
    /// <summary>
    /// Координаты точки на карте
    /// </summary>
    class Coo
    {
        public double Lon { get; set; }
        public double Lat { get; set; }
    }
}
