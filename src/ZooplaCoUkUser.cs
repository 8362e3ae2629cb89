/*
 * Holds one ZooplaCoUkUserData value, exposed through the read-write data property.
 */
namespace Obsalin
{
    public class ZooplaCoUkUser
    {
        private ZooplaCoUkUserData _data;

        public ZooplaCoUkUserData data
        {
            get => _data;
            set => _data = value;
        }
    }
}
