/*
 * Holds a display name and an image key for one carousel entry, set through the two-argument
 * constructor or through the properties after the parameterless one.
 */
namespace EvtaRix
{
    public class CarouselData
    {
        private string _name;
        private string _imageSrc;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ImageSrc
        {
            get { return _imageSrc; }
            set { _imageSrc = value; }
        }

        public CarouselData()
        {

        }

        public CarouselData(string Name, string ImageSrc)
        {
            this._name = Name;
            this._imageSrc = ImageSrc;
        }
    }
}
