/*
 * Three plain data holders describe a user record: ZooplaCoUkUserData holds profile flags, contact
 * fields and free text, and nests an array of ZooplaCoUkUserImages and one
 * ZooplaCoUkShowroomAddress. Each property only reads or writes its backing field, with no checks.
 * Objects are therefore built with the parameterless constructors and then filled property by
 * property. The lowercase, underscore-separated property names make each class mirror a flat
 * key-value record field for field.
 */
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Mapster;
using Newtonsoft.Json;

namespace Obsalin
{
  /// <summary>
  /// Unset fields keep the C# defaults: the strings, images, locations and showroom_address are
  /// null, the flags are false and id is 0. Readers must test for null before walking the nested
  /// parts.
  /// </summary>
  public class ZooplaCoUkUserData
  {
    private string _about;
    private bool _anonymous;
    private bool _hasPhone;
    private int _id;
    private ZooplaCoUkUserImages[] _images;
    private bool _isBanned;
    private bool _isBusiness;
    private bool _isPhoneVisible;
    private string _lang;
    private object _locations;
    private string _name;
    private bool _nameProvided;
    private string _phone;
    private ZooplaCoUkShowroomAddress _showroomAddress;
    private string _verificationStatus;

    public string about
    {
      get => this._about;
      set => this._about = value;
    }

    public bool anonymous
    {
      get => this._anonymous;
      set => this._anonymous = value;
    }

    public bool has_phone
    {
      get => this._hasPhone;
      set => this._hasPhone = value;
    }

    public int id
    {
      get => this._id;
      set => this._id = value;
    }

    public ZooplaCoUkUserImages[] images
    {
      get => this._images;
      set => this._images = value;
    }

    public bool is_banned
    {
      get => this._isBanned;
      set => this._isBanned = value;
    }

    public bool is_business
    {
      get => this._isBusiness;
      set => this._isBusiness = value;
    }

    public bool is_phone_visible
    {
      get => this._isPhoneVisible;
      set => this._isPhoneVisible = value;
    }

    public string lang
    {
      get => this._lang;
      set => this._lang = value;
    }

    /// <summary>
    /// Typed as object, so any value, from a list to a nested map, fits here; callers must check
    /// its runtime type before using it.
    /// </summary>
    public object locations
    {
      get => this._locations;
      set => this._locations = value;
    }

    public string name
    {
      get => this._name;
      set => this._name = value;
    }

    public bool name_provided
    {
      get => this._nameProvided;
      set => this._nameProvided = value;
    }

    /// <summary>
    /// Stored apart from has_phone and is_phone_visible, and nothing here keeps the three
    /// consistent, so phone can be null while has_phone is true.
    /// </summary>
    public string phone
    {
      get => this._phone;
      set => this._phone = value;
    }

    public ZooplaCoUkShowroomAddress showroom_address
    {
      get => this._showroomAddress;
      set => this._showroomAddress = value;
    }

    public string verification_status
    {
      get => this._verificationStatus;
      set => this._verificationStatus = value;
    }

    public ZooplaCoUkUserData()
    {
    }
  }

  public class ZooplaCoUkUserImages
  {
    private string _externalId;
    private int _height;
    private long _id;
    private string _url;

    public string external_id
    {
      get => this._externalId;
      set => this._externalId = value;
    }

    public int height
    {
      get => this._height;
      set => this._height = value;
    }

    /// <summary>
    /// Unlike the int user id, this is a long, so values above 2,147,483,647 still fit.
    /// </summary>
    public long id
    {
      get => this._id;
      set => this._id = value;
    }

    public string url
    {
      get => this._url;
      set => this._url = value;
    }

    public ZooplaCoUkUserImages()
    {
    }
  }

  public class ZooplaCoUkShowroomAddress
  {
    private string _pincode;
    private string _addressLine1;
    private string _addressLine2;
    private string _locality;
    private string _city;
    private string _state;
    /// <summary>
    /// Coordinates are kept as text rather than numbers, so callers parse them and must handle
    /// empty or malformed values.
    /// </summary>
    private string _latitude;
    private string _longitude;

    /// <summary>
    /// Pincode starts with a capital letter, unlike its sibling properties, so a case-sensitive
    /// name mapping treats it as a different key.
    /// </summary>
    public string Pincode
    {
      get => this._pincode;
      set => this._pincode = value;
    }

    public string addressLine1
    {
      get => this._addressLine1;
      set => this._addressLine1 = value;
    }

    public string addressLine2
    {
      get => this._addressLine2;
      set => this._addressLine2 = value;
    }

    public string locality
    {
      get => this._locality;
      set => this._locality = value;
    }

    public string city
    {
      get => this._city;
      set => this._city = value;
    }

    public string state
    {
      get => this._state;
      set => this._state = value;
    }

    public string latitude
    {
      get => this._latitude;
      set => this._latitude = value;
    }

    public string longitude
    {
      get => this._longitude;
      set => this._longitude = value;
    }

    public ZooplaCoUkShowroomAddress()
    {
    }
  }
}
