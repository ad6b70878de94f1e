/*
 * Contract for receiving a change code, UI type and untyped object list.
 */
namespace QuareTor.Common.Interface
{
	public interface IBCEvent
	{
		void DBUpdateBC( BC_CODE bcCode, AuthAppUIType uiType, System.Collections.ArrayList ObjectInfo );
	}
}
