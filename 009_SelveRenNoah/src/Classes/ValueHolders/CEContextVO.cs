namespace SelveRen.Noah.Classes.ValueHolders
{
	/// <summary>
	/// The context carried by an encrypted token: the site the web service runs on, the user and
	/// the current patient (see CEDataServices.decryptContextToken).
	/// </summary>
	public class CEContextVO
	{
		public string siteDomain { get; set; }
		public int userID { get; set; }
		public string userName { get; set; }
		public string userPassword { get; set; }
		public int patientID { get; set; }
	}
}
