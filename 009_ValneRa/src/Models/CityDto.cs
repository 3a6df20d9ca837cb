namespace ValneRa.Models
{
    /// <summary>
    /// City shown by the weather overlay, stored with the overlay as city_name, city_lat and
    /// city_lon.
    /// </summary>
    public class CityDto
    {
        public string Name { get; set; } = string.Empty;
        public double Lat { get; set; }
        public double Lon { get; set; }
    }
}
