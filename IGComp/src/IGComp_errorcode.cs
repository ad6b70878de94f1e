/*
 * Defines the status codes that CIGComp calls return: 0 for success and a nonzero code for every
 * other outcome. Codes are grouped by the file or stage named in them, and within a group the
 * numbers run upward in a fixed step order, such as open, format, read. The wrapper itself
 * produces only IGCOMP_SUCCESSFUL, 410, 411 and 416. It passes other codes through from
 * CProcThread.
 */
namespace IGComp
{
    /// <summary>
    /// Codes from 301 to 423 in one dense range, with 0 meaning success. Members are listed from
    /// high to low and mix decimal and hex, e.g. 0x1a5 is 421 and 0x12d is 301.
    /// </summary>
    public enum IGComp_ErrorCode
    {
        /// <summary>
        /// Equal to one above the highest code, CPTBL1_DAT_WRITE at 423, so a new code must take
        /// 424 and this value must move up by one.
        /// </summary>
        IGCOMP_ERROR_NUM = 424,
        /// <summary>
        /// The CPTBL write codes sit at the top of the range, apart from the CPTBL DAT open, format
        /// and read codes at 362 to 367.
        /// </summary>
        IGCOMP_ERROR_CPTBL1_DAT_WRITE = 423,
        IGCOMP_ERROR_CPTBL0_DAT_WRITE = 422,
        IGCOMP_ERROR_BDCMF_VALIDATING = 0x1a5,
        IGCOMP_ERROR_BDCMF_SCHEMA_EXIST = 420,
        /// <summary>
        /// This is 419. Unlike the IO_EXCEPTION and XML_EXCEPTION codes lower down, its name ties
        /// it to no file.
        /// </summary>
        IGCOMP_ERROR_EXCEPTION = 0x1a3,
        IGCOMP_ERROR_NOGET_LASTERROR = 0x1a2,
        IGCOMP_ERROR_INVALID_PARAMETER = 0x1a1,
        /// <summary>
        /// 416 is what CIGComp.Initialize returns when constructing its CProcThread throws.
        /// </summary>
        IGCOMP_ERROR_FAIL_INITIALIZE = 0x1a0,
        /// <summary>
        /// 412 to 415 are named for thread steps: not created, failed to create, suspend, resume.
        /// </summary>
        IGCOMP_ERROR_RESUME_THREAD = 0x19f,
        IGCOMP_ERROR_SUSPEND_THREAD = 0x19e,
        IGCOMP_ERROR_FAIL_CREATE_THREAD = 0x19d,
        IGCOMP_ERROR_NO_CREATE_THREAD = 0x19c,
        /// <summary>
        /// 411 is returned by every CIGComp forwarding call made before Initialize or after a
        /// successful Termination.
        /// </summary>
        IGCOMP_ERROR_NO_INITIALIZE = 0x19b,
        /// <summary>
        /// 410 is returned by Initialize when a worker already exists.
        /// </summary>
        IGCOMP_ERROR_ALREADY_INITIALIZE = 410,
        IGCOMP_ERROR_DUPLICATE_THREAD = 409,
        /// <summary>
        /// IGCOMP_EXECUTE_BUSY (408) is nonzero even though ERROR is not in its name, as are
        /// IGCOMP_IG_ABORT and IGCOMP_ALLOCATOR_ABORT. A test against IGCOMP_SUCCESSFUL, like the
        /// one in Termination, treats it as a failure.
        /// </summary>
        IGCOMP_EXECUTE_BUSY = 408,
        /// <summary>
        /// SHA codes run from 380 to 407 in 0/1 pairs per file, for example UCD0 open, copy, read
        /// at 398, 399, 400 and UCD1 at 401 to 403. Groups without a READ code take two numbers
        /// each.
        /// </summary>
        IGCOMP_ERROR_SKTBL1_SHA_COPY = 0x197,
        IGCOMP_ERROR_SKTBL1_SHA_OPEN = 0x196,
        IGCOMP_ERROR_SKTBL0_SHA_COPY = 0x195,
        IGCOMP_ERROR_SKTBL0_SHA_OPEN = 0x194,
        IGCOMP_ERROR_UCD1_SHA_READ = 0x193,
        IGCOMP_ERROR_UCD1_SHA_COPY = 0x192,
        IGCOMP_ERROR_UCD1_SHA_OPEN = 0x191,
        IGCOMP_ERROR_UCD0_SHA_READ = 400,
        IGCOMP_ERROR_UCD0_SHA_COPY = 0x18f,
        IGCOMP_ERROR_UCD0_SHA_OPEN = 0x18e,
        IGCOMP_ERROR_CPTBL1_SHA_READ = 0x18d,
        IGCOMP_ERROR_CPTBL1_SHA_COPY = 0x18c,
        IGCOMP_ERROR_CPTBL1_SHA_OPEN = 0x18b,
        IGCOMP_ERROR_CPTBL0_SHA_READ = 0x18a,
        IGCOMP_ERROR_CPTBL0_SHA_COPY = 0x189,
        IGCOMP_ERROR_CPTBL0_SHA_OPEN = 0x188,
        IGCOMP_ERROR_IMAGE1_SHA_COPY = 0x187,
        IGCOMP_ERROR_IMAGE1_SHA_OPEN = 0x186,
        IGCOMP_ERROR_IMAGE0_SHA_COPY = 0x185,
        IGCOMP_ERROR_IMAGE0_SHA_OPEN = 0x184,
        IGCOMP_ERROR_CONTROL_SHA_COPY = 0x183,
        IGCOMP_ERROR_CONTROL_SHA_OPEN = 0x182,
        IGCOMP_ERROR_PAC1_SHA_COPY = 0x181,
        IGCOMP_ERROR_PAC1_SHA_OPEN = 0x180,
        IGCOMP_ERROR_PAC0_SHA_COPY = 0x17f,
        IGCOMP_ERROR_PAC0_SHA_OPEN = 0x17e,
        IGCOMP_ERROR_PIC_SHA_COPY = 0x17d,
        IGCOMP_ERROR_PIC_SHA_OPEN = 380,
        /// <summary>
        /// From 362 to 379 come CPTBL0 and CPTBL1 with open, format, read at 362 to 367, then
        /// image, UCD and SKTBL pairs of open and read, for example IMAGE0 at 368 and 369.
        /// </summary>
        IGCOMP_ERROR_SKTBL1_DAT_READ = 0x17b,
        IGCOMP_ERROR_SKTBL1_DAT_OPEN = 0x17a,
        IGCOMP_ERROR_SKTBL0_DAT_READ = 0x179,
        IGCOMP_ERROR_SKTBL0_DAT_OPEN = 0x178,
        IGCOMP_ERROR_UCD1_DAT_READ = 0x177,
        IGCOMP_ERROR_UCD1_DAT_OPEN = 0x176,
        IGCOMP_ERROR_UCD0_DAT_READ = 0x175,
        IGCOMP_ERROR_UCD0_DAT_OPEN = 0x174,
        IGCOMP_ERROR_IMAGE1_READ = 0x173,
        IGCOMP_ERROR_IMAGE1_OPEN = 370,
        IGCOMP_ERROR_IMAGE0_READ = 0x171,
        IGCOMP_ERROR_IMAGE0_OPEN = 0x170,
        IGCOMP_ERROR_CPTBL1_DAT_READ = 0x16f,
        IGCOMP_ERROR_CPTBL1_DAT_FORMAT = 0x16e,
        IGCOMP_ERROR_CPTBL1_DAT_OPEN = 0x16d,
        IGCOMP_ERROR_CPTBL0_DAT_READ = 0x16c,
        IGCOMP_ERROR_CPTBL0_DAT_FORMAT = 0x16b,
        IGCOMP_ERROR_CPTBL0_DAT_OPEN = 0x16a,
        IGCOMP_ERROR_CONTROL_DAT_READ = 0x169,
        IGCOMP_ERROR_CONTROL_DAT_FORMAT = 360,
        /// <summary>
        /// PIC DAT takes 350 to 352, PAC0 353 to 355, PAC1 356 to 358 and CONTROL 359 to 361, each
        /// as open, format, read.
        /// </summary>
        IGCOMP_ERROR_CONTROL_DAT_OPEN = 0x167,
        IGCOMP_ERROR_PAC1_DAT_READ = 0x166,
        IGCOMP_ERROR_PAC1_DAT_FORMAT = 0x165,
        IGCOMP_ERROR_PAC1_DAT_OPEN = 0x164,
        IGCOMP_ERROR_PAC0_DAT_READ = 0x163,
        IGCOMP_ERROR_PAC0_DAT_FORMAT = 0x162,
        IGCOMP_ERROR_PAC0_DAT_OPEN = 0x161,
        IGCOMP_ERROR_PIC_DAT_READ = 0x160,
        IGCOMP_ERROR_PIC_DAT_FORMAT = 0x15f,
        IGCOMP_ERROR_PIC_DAT_OPEN = 350,
        IGCOMP_ERROR_CREATE_OUTPUT_DIRECTORY = 0x15d,
        /// <summary>
        /// Each descriptor group takes six codes from low to high: READ, FORMAT, FILE_NOT_FOUND,
        /// DIRECTORY_NOT_FOUND, IO_EXCEPTION, XML_EXCEPTION. IG is at 310 to 315, DW at 316 to 321
        /// and FS at 343 to 348.
        /// </summary>
        IGCOMP_ERROR_FS_DESCRIPTOR_XML_EXCEPTION = 0x15c,
        IGCOMP_ERROR_FS_DESCRIPTOR_IO_EXCEPTION = 0x15b,
        IGCOMP_ERROR_FS_DESCRIPTOR_DIRECTORY_NOT_FOUND = 0x15a,
        IGCOMP_ERROR_FS_DESCRIPTOR_FILE_NOT_FOUND = 0x159,
        IGCOMP_ERROR_FS_DESCRIPTOR_FORMAT = 0x158,
        IGCOMP_ERROR_FS_DESCRIPTOR_READ = 0x157,
        IGCOMP_ERROR_FILE_ADD_MAP_OPEN = 0x156,
        IGCOMP_ERROR_AACS1_XML_EXCEPTION = 0x155,
        IGCOMP_ERROR_AACS1_IO_EXCEPTION = 340,
        IGCOMP_ERROR_AACS1_DIRECTORY_NOT_FOUND = 0x153,
        IGCOMP_ERROR_AACS1_FILE_NOT_FOUND = 0x152,
        IGCOMP_ERROR_AACS1_FORMAT = 0x151,
        IGCOMP_ERROR_AACS1_WRITE = 0x150,
        /// <summary>
        /// BDCMF uses that six-code order at 329 to 334 and adds WRITE at 335. AACS1 at 336 to 341
        /// puts WRITE first, in place of READ.
        /// </summary>
        IGCOMP_ERROR_BDCMF_WRITE = 0x14f,
        IGCOMP_ERROR_BDCMF_XML_EXCEPTION = 0x14e,
        IGCOMP_ERROR_BDCMF_IO_EXCEPTION = 0x14d,
        IGCOMP_ERROR_BDCMF_DIRECTORY_NOT_FOUND = 0x14c,
        IGCOMP_ERROR_BDCMF_FILE_NOT_FOUND = 0x14b,
        IGCOMP_ERROR_BDCMF_FORMAT = 330,
        IGCOMP_ERROR_BDCMF_READ = 0x149,
        /// <summary>
        /// MDC image pairs sit at 325 to 328 and PIC_INFO_MUX at 322 to 324. Here FORMAT comes
        /// after READ, unlike the DAT groups.
        /// </summary>
        IGCOMP_ERROR_MDC_IMAGE1_READ = 0x148,
        IGCOMP_ERROR_MDC_IMAGE1_OPEN = 0x147,
        IGCOMP_ERROR_MDC_IMAGE0_READ = 0x146,
        IGCOMP_ERROR_MDC_IMAGE0_OPEN = 0x145,
        IGCOMP_ERROR_PIC_INFO_MUX_FORMAT = 0x144,
        IGCOMP_ERROR_PIC_INFO_MUX_READ = 0x143,
        IGCOMP_ERROR_PIC_INFO_MUX_OPEN = 0x142,
        IGCOMP_ERROR_DW_DESCRIPTOR_XML_EXCEPTION = 0x141,
        IGCOMP_ERROR_DW_DESCRIPTOR_IO_EXCEPTION = 320,
        IGCOMP_ERROR_DW_DESCRIPTOR_DIRECTORY_NOT_FOUND = 0x13f,
        IGCOMP_ERROR_DW_DESCRIPTOR_FILE_NOT_FOUND = 0x13e,
        IGCOMP_ERROR_DW_DESCRIPTOR_FORMAT = 0x13d,
        IGCOMP_ERROR_DW_DESCRIPTOR_READ = 0x13c,
        IGCOMP_ERROR_IG_DESCRIPTOR_XML_EXCEPTION = 0x13b,
        IGCOMP_ERROR_IG_DESCRIPTOR_IO_EXCEPTION = 0x13a,
        IGCOMP_ERROR_IG_DESCRIPTOR_DIRECTORY_NOT_FOUND = 0x139,
        IGCOMP_ERROR_IG_DESCRIPTOR_FILE_NOT_FOUND = 0x138,
        IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT = 0x137,
        IGCOMP_ERROR_IG_DESCRIPTOR_READ = 0x136,
        /// <summary>
        /// EXECUTE_PROC at 309 and the two NO_CALL codes at 307 and 308 sit just above the IG and
        /// ALLOCATOR codes at 301 to 306.
        /// </summary>
        IGCOMP_ERROR_EXECUTE_PROC = 0x135,
        IGCOMP_ERROR_NO_CALL_START_ALLOCATION = 0x134,
        IGCOMP_ERROR_NO_CALL_SET_FILE_PATH = 0x133,
        IGCOMP_IG_ABORT = 0x132,
        IGCOMP_IG_ERROR_FAIL_CREATE_IMAGE = 0x131,
        IGCOMP_IG_ERROR_FAIL_INITIALIZE = 0x130,
        IGCOMP_ALLOCATOR_ABORT = 0x12f,
        IGCOMP_ALLOCATOR_ERROR_FAIL_ALLOCATE = 0x12e,
        IGCOMP_ALLOCATOR_ERROR_FAIL_INITIALIZE = 0x12d,
        /// <summary>
        /// Being 0, this is also default(IGComp_ErrorCode), so an unassigned field or array element
        /// of this type reads as success.
        /// </summary>
        IGCOMP_SUCCESSFUL = 0
    }
}
