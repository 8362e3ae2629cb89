/*
 * A plain record for one collected lead, with identity, contact, address, media, listing and
 * origin fields. All are strings except the two ints. Category and Progres start at 0, which is
 * the value of ProcessProgress.Waiting.
 */
namespace Obsalin
{
    /// <summary>One recorded lead. Strings start as "" (the result filter trims them).</summary>
    public class Lead
    {
        public string Id { get; set; } = "";
        /// <summary>
        /// Id and ExtId are separate values. TempId.IsExist compares an ExtId with a LeadTarget's
        /// Id, not with this Id.
        /// </summary>
        public string ExtId { get; set; } = "";
        public string Url { get; set; } = "";
        public string Name { get; set; } = "";
        /// <summary>
        /// Each number has its own property (Phone, Phone2, MobilePhone, WorkPhone), and the
        /// extension is kept apart in PhoneExtension.
        /// </summary>
        public string Phone { get; set; } = "";
        public string Phone2 { get; set; } = "";
        public string MobilePhone { get; set; } = "";
        public string WorkPhone { get; set; } = "";
        public string PhoneExtension { get; set; } = "";
        public string Email { get; set; } = "";
        public string Website { get; set; } = "";
        public string Website2 { get; set; } = "";
        public string Address { get; set; } = "";
        public string Apartment { get; set; } = "";
        public string Suite { get; set; } = "";
        public string Unit { get; set; } = "";
        public string Zone { get; set; } = "";
        public string District { get; set; } = "";
        public string City { get; set; } = "";
        public string State { get; set; } = "";
        public string ZipCode { get; set; } = "";
        public string Country { get; set; } = "";
        public string Photo { get; set; } = "";
        public string ImageUrl { get; set; } = "";
        public string Industry { get; set; } = "";
        public string ProductNames { get; set; } = "";
        public string PriceInquiry { get; set; } = "";
        public string AvailableFrom { get; set; } = "";
        public string LanguageTag { get; set; } = "";
        public string Site { get; set; } = "";
        public string Source { get; set; } = "";
        public string Search { get; set; } = "";
        public int Category { get; set; }
        /// <summary>
        /// Nothing here limits Progres to the ProcessProgress constants; any int can be stored.
        /// </summary>
        public int Progres { get; set; }
    }
}
