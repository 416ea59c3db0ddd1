namespace Obsalin
{
    /// <summary>
    /// Declares no members; an instance holds no data.
    /// </summary>
    public class IndonetworkUserImages
    {
    }
}
