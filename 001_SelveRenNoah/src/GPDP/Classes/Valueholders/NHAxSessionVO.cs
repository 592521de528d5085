/*
 * Pairs a NoahDataObjects Session with the NhaxActionVO entries recorded under it. The constructor
 * sets only the session, and sessionActions starts as an empty list that callers append to.
 */
using NoahDataObjects;
using System.Collections.Generic;

namespace SelveRen.Noah.GPDP.Classes.Valueholders
{
    [System.Serializable]
    public class NhaxSessionVO
    {
        Session PatientSession;

        List<NhaxActionVO> SessionActions = new List<NhaxActionVO>();

        public NhaxSessionVO(Session pSession)
        {
            this.patientSession = pSession;
        }

        public Session patientSession { get => PatientSession; set => PatientSession = value; }
        public List<NhaxActionVO> sessionActions { get => SessionActions; set => SessionActions = value; }
    }
}
