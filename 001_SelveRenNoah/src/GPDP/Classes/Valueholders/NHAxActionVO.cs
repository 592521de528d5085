/*
 * Wraps a NoahDataObjects Action for serialization, together with a unique ID, a list of
 * referenced int IDs, an archived flag, public and private byte payloads, and an optional
 * NhaxFastViewVO. Private fields are exposed only through lower-camel-case properties. The
 * constructor sets just the action, so the ID is 0, the flag false, the payloads and fast view
 * null, and ReferenceList an empty list.
 */
using System.Collections.Generic;

using NoahDataObjects;

namespace SelveRen.Noah.GPDP.Classes.Valueholders
{
    [System.Serializable]
    public class NhaxActionVO
    {
        private Action SessionAction;

        private int UniqueID;

        private List<int> ReferenceList = new List<int>();

        private bool IsArchived;

        private byte[] PublicData;

        private byte[] PrivateData;
        private NhaxFastViewVO FastView;

        public NhaxActionVO(Action pAction)
        {
            this.sessionAction = pAction;
        }

        public Action sessionAction { get => SessionAction; set => SessionAction = value; }
        public int uniqueID { get => UniqueID; set => UniqueID = value; }
        /// <summary>
        /// The setter accepts null, which replaces the initial empty list.
        /// </summary>
        public List<int> referenceList { get => ReferenceList; set => ReferenceList = value; }
        public bool isArchived { get => IsArchived; set => IsArchived = value; }
        public byte[] publicData { get => PublicData; set => PublicData = value; }
        public byte[] privateData { get => PrivateData; set => PrivateData = value; }
        public NhaxFastViewVO fastView { get => FastView; set => FastView = value; }
    }
}
