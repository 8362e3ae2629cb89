/*
 * Holds an account's numeric Id and its Code string, with no behaviour.
 */
namespace Obsalin
{
    public class Account
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }
}
