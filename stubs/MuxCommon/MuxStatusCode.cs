// Stand-in for MuxCommon.MuxStatusCode of the mux core's common library (not in this code, can't be
// had): the status codes of a mux run and of its components. Only the codes callers name, one name
// per code (success is NoError; an exception caught is OSError; an allocation abort is
// MUX_STS_ALLOCATE_ABORTED; an allocator failure is ERROR_ALLOCATOR; a failed new is
// MUX_STATUS_ALLOC_NO_MEMORY). The values are the stand-in's own, NoError being 0.
namespace MuxCommon
{
	public enum MuxStatusCode
	{
		NoError = 0,
		// state of a whole run, as the mux controller (026) reads it
		Process_Finish_OK,
		Process_Stop_Aborted,
		Process_Stop_MPToolProcessingError,
		OSError,
		Status_08_MPEG_TS,
		// the file-system composer (032)
		MUX_STATUS_DUPLICATE,		// a called component has already reported the error
		MUX_STATUS_PROGRESS,
		MUX_STATUS_ALLOC_NO_MEMORY,
		MUX_STATUS_INVALID_DRV_TYPE,
		MUX_FS_IS_ABORTED,
		// the file allocator (023)
		MUX_STS_ALLOCATE_ABORTED,
		MUX_STS_FS_XML_ANALYZE_FAIL,
		MUX_INVALID_POINTER,
		ERROR_ALLOCATOR,
		ERROR_ALLOCATOR_ADDRESS_CONFIRM,
		ERROR_ALLOCATOR_FS_OUT,
		ERROR_ALLOCATOR_LAYER_SIZE_UNEQUAL,
		ERROR_ALLOCATOR_SI_LAYER_CAPACITY,
		ERROR_ALLOCATOR_VOLSET,
		ERROR_RWFILE,
		STS_E2006_IMF_E_INVALID_IMF,
		STS_E1AA_CSTMA_E_SC_SPACE,
		// the database writer (015)
		MUX_ERR_DB_PROC_ERR,
		MUX_ERR_INPUT_EP_MAP_NO_ENTRY,
		MUX_ERR_FRW_INVALID_FILE,
		MUX_ERR_FRW_INVALID_STREAM_FILE,
	}
}
