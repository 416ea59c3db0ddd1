/*
 * Has no members, so it carries no data of its own.
 */
namespace Obsalin
{
    public class IndonetworkShowroomAddress
    {
    }
}
