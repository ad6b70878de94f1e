namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// The reason tells the handler which stream type could not be resolved; None is 0.
	/// </summary>
	public delegate void DataTypeResolveEventHandler(object sender, DataTypeResolveEventArgs e);

	public enum DataTypeResolveEventReason
	{
		None = 0,
		WaveTypeUnresolved = 1,
		VideoTypeUnresolved = 2,
		DDPlusTypeUnresolved = 3,
		DTSTypeUnresolved = 4,
		/// <summary>The data type is not known at all; the ASBD API (019) cancels the add on it.</summary>
		DataTypeUnknown = 5
	};
}
