/*
 * Holds one shared controller reference, null until assigned; GetStatus reads it.
 */
using System.Runtime.CompilerServices;

class ManagedObjects {
    public static Ctrl.CCtrl_Main pMain;
    static ManagedObjects() {
		ManagedObjects.pMain = null;
    }
}
