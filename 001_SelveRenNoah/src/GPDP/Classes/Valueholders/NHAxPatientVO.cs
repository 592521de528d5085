/*
 * Forms the root of a serializable patient tree. A patient holds NhaxSessionVO entries, each
 * session holds NhaxActionVO entries, and each action may hold an NhaxFastViewVO, with
 * NhaxCommentVO entries kept beside the sessions. Its demographic fields are a subset of
 * Noah4Patient's, stored as private fields behind lower-camel-case properties. The sessions and
 * comments lists start empty rather than null, so callers can add to them without a null check
 * unless a setter has assigned null.
 */
using System;
using System.Collections.Generic;

namespace SelveRen.Noah.GPDP.Classes.Valueholders
{
    /// <summary>
    /// Class used to serialize patient information
    /// </summary>
    [System.Serializable]
    public class NhaxPatientVO
    {
        private List<NhaxSessionVO> Sessions = new List<NhaxSessionVO>();

        private List<NhaxCommentVO> Comments = new List<NhaxCommentVO>();

        private Guid PatientGUID;

        private String PatientNo;

        private String FirstName;

        private String MiddleName;

        private String LastName;

        private DateTime DateOfBirth;

        private DateTime CreateDate;

        /// <summary>
        /// int here, while Noah4Patient stores Gender and ActivePatient as Int16. Copying from this
        /// class into Noah4Patient needs an explicit narrowing cast, and copying the other way
        /// converts implicitly.
        /// </summary>
        private int Gender;

        private int ActivePatient;

        private String Address1;

        private String Address2;

        private String City;

        private String Province;

        private String Zip;

        private String HomePhone;

        public Guid patientGUID { get => PatientGUID; set => PatientGUID = value; }
        public string patientNo { get => PatientNo; set => PatientNo = value; }
        public string firstName { get => FirstName; set => FirstName = value; }
        public string middleName { get => MiddleName; set => MiddleName = value; }
        public string lastName { get => LastName; set => LastName = value; }
        public DateTime dateOfBirth { get => DateOfBirth; set => DateOfBirth = value; }
        public DateTime createDate { get => CreateDate; set => CreateDate = value; }
        public int gender { get => Gender; set => Gender = value; }
        public int activePatient { get => ActivePatient; set => ActivePatient = value; }
        public string address1 { get => Address1; set => Address1 = value; }
        public string address2 { get => Address2; set => Address2 = value; }
        public string city { get => City; set => City = value; }
        public string province { get => Province; set => Province = value; }
        public string zip { get => Zip; set => Zip = value; }
        public string homePhone { get => HomePhone; set => HomePhone = value; }
        public List<NhaxSessionVO> sessions { get => Sessions; set => Sessions = value; }
        public List<NhaxCommentVO> comments { get => Comments; set => Comments = value; }
    }
}
