/*
 * Holds a location's address parts, coordinates, and a display title and subtitle as plain
 * settable properties with no validation. A new instance has null strings and coordinates of 0.0,
 * so an unset position cannot be told apart from one at latitude 0 and longitude 0.
 */
namespace NormeTo.Core
{
    public class Geolocation
    {
        private string street;
        private string zip;
        private string city;
        private string country;
        private double latitude;
        private double longitude;
        /// <summary>
        /// Display text kept apart from the address parts; nothing here derives it from street or
        /// city.
        /// </summary>
        private string title;
        private string subtitle;

        /// <summary>
        /// Empty constructor; every value is set afterwards through the properties.
        /// </summary>
        public Geolocation()
        {
        }

        /**
         * Street
         * */
        public string Street
        {
            get { return street; }
            set { street = value; }
        }

        /**
         * Zip
         * */
        public string Zip
        {
            get { return zip; }
            set { zip = value; }
        }

        /**
         * City
         * */
        public string City
        {
            get { return city; }
            set { city = value; }
        }

        /**
         * Country
         * */
        public string Country
        {
            get { return country; }
            set { country = value; }
        }

        /**
         * Latitude
         * */
        public double Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        /**
         * Longitude
         * */
        public double Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        /**
         * Title
         * */
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /**
         * Subtitle
         * */
        public string Subtitle
        {
            get { return subtitle; }
            set { subtitle = value; }
        }
    }
}
