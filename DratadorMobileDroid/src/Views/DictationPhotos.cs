/*
 * Holds a photo name, its idDeleted flag and its original photo name.
 */
namespace Dratador.Mobile.Droid.Views
{
    public class DictationPhotos
    {
        public string photoname { get; set; }
        public bool idDeleted { get; set; }
        public string originalPhotoName { get; set; }
    }
}
