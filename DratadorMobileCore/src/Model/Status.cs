namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// One status of a list (dictation or billing claim statuses).
    /// </summary>
    public class Status
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}
