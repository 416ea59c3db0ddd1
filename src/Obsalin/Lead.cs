/*
 * One scraped ad: Id taken from the link's no= value, seller name, formatted phone and full URL.
 */
namespace Obsalin
{
    public class Lead
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Url { get; set; }
    }
}
