	/// <summary>
	/// Balance stores the number of hard and soft currency the user has
	/// </summary>
	public struct Balance
	{
		// Fields which make up a balance
		public uint softCurrency;
		public uint hardCurrency;
		public bool hidden;
		
		/// <summary>
		/// A new balance is visible unless the three-argument form sets it hidden.
		/// </summary>
		public Balance(uint soft, uint hard)
		{
			softCurrency = soft;
			hardCurrency = hard;
			hidden = false;
		}

		public Balance(uint soft, uint hard, bool h)
			{
			softCurrency = soft;
			hardCurrency = hard;
			hidden = h;
			}
	}
