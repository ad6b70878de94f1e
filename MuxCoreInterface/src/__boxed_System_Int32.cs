/// <summary>
/// Holds one int field k inside a reference-type object.
/// </summary>
internal class __boxed_System_Int32 {
	public int k;
}
