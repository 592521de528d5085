/*
 * Gives every type here the service's XML namespace, so that fields typed with them map onto the
 * service's messages when XmlSerializer reads or writes them. Because each enum has one member and
 * each class none, such fields round-trip only in their default form: other enum text in a reply
 * makes deserializing throw, and any content inside a class element is dropped.
 */
namespace NordeVia.PatientServices
{
    // Types the value objects name for their fields. Nothing here reads or writes their members,
    // so each holds none; an enum holds only the default value a new value object carries, which
    // XmlSerializer must be able to write.

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public enum CHECKLIST_STATUS { NONE }

    /// <summary>
    /// XmlSerializer writes and reads the member name itself, so this value appears as NONE and
    /// matching is case-sensitive.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public enum SENT_STATUS { NONE }

    /// <summary>
    /// Unlike the two enums above, the member is spelled None, and that exact text is what a
    /// default StatusCode is written as.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public enum StatusCode { None }

    /// <summary>
    /// If a reply holds any Scope text other than None, XmlSerializer throws, and Invoke fails for
    /// the whole response, not just this field.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public enum Scope { None }

    /// <summary>
    /// With no members, any child elements of a QuickBooksVO element in a reply are skipped as
    /// unknown, so the object arrives empty. A non-null instance is sent as an empty element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class QuickBooksVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class XeroVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ChargeItProVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class AllWellVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ReviewWaveVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class GatherUpVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class PodiumVO { }

    /// <summary>
    /// The compiler-supplied public parameterless constructor is what lets XmlSerializer create
    /// these classes. Adding a constructor with parameters would require an explicit parameterless
    /// one beside it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class IdentifierVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class TwilioVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class FaxClinicVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class CallTrackingVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ClaimJobVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class AcuityCalendarVO { }

    /// <summary>
    /// Unlike AudiometerVO, these classes do not derive from BaseVO, so code that takes BaseVO
    /// values cannot accept them.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class OnlineCalendarClinicVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class AddressWindowVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class CaptionCallClinicVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class SprintCapTelClinicVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class HamiltonCapTelClinicVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ClearCaptionsClinicVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class FiveKeysVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class AmptifyVO { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ProviderTypeVO { }

    /// <summary>
    /// Fields typed with these classes start out null, and XmlSerializer writes nothing for a null
    /// field unless that field is marked nullable.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class PhoneCarrierVO { }
}
