/*
 * Named integer status codes whose values are not contiguous: 0 through 64, then clusters at
 * 400–401, 500–503, 525, 600, 650–651 and 698–699, then single values at 2001, 3001 and 5001.
 */
namespace HardLock {
    /// <summary>
    /// Backed by int, so an int result can be cast to this type directly. An int with no matching
    /// member still casts, ToString prints it as its number, and Enum.IsDefined returns false for
    /// it.
    /// </summary>
    public enum HardLockStatus: int {
        /// <summary>
        /// Zero is the default value of this enum, which is what an unassigned field of this type
        /// holds.
        /// </summary>
        HASP_STATUS_OK = unchecked((int)0),
        HASP_MEM_RANGE = unchecked((int)1),
        HASP_INV_PROGNUM_OPT = unchecked((int)2),
        HASP_INSUF_MEM = unchecked((int)3),
        HASP_TMOF = unchecked((int)4),
        HASP_ACCESS_DENIED = unchecked((int)5),
        HASP_INCOMPAT_FEATURE = unchecked((int)6),
        HASP_NOT_FOUND = unchecked((int)7),
        HASP_TOO_SHORT = unchecked((int)8),
        HASP_INV_HND = unchecked((int)9),
        HASP_INV_FILEID = unchecked((int)10),
        HASP_OLD_DRIVER = unchecked((int)11),
        HASP_NO_TIME = unchecked((int)12),
        HASP_SYS_ERR = unchecked((int)13),
        /// <summary>
        /// This member lacks the prefix the others share, so code that selects members by name
        /// prefix would miss it.
        /// </summary>
        NO_DRIVER = unchecked((int)14),
        HASP_INV_FORMAT = unchecked((int)15),
        HASP_REQ_NOT_SUPP = unchecked((int)16),
        HASP_INV_UPDATE_OBJ = unchecked((int)17),
        HASP_KEYID_NOT_FOUND = unchecked((int)18),
        HASP_INV_UPDATE_DATA = unchecked((int)19),
        HASP_INV_UPDATE_NOTSUPP = unchecked((int)20),
        HASP_INV_UPDATE_CNTR = unchecked((int)21),
        HASP_INV_VCODE = unchecked((int)22),
        HASP_ENC_NOT_SUPP = unchecked((int)23),
        HASP_INV_TIME = unchecked((int)24),
        HASP_NO_BATTERY_POWER = unchecked((int)25),
        HASP_NO_ACK_SPACE = unchecked((int)26),
        HASP_TS_DETECTED = unchecked((int)27),
        HASP_FEATURE_TYPE_NOT_IMPL = unchecked((int)28),
        HASP_UNKNOWN_ALG = unchecked((int)29),
        HASP_INV_SIG = unchecked((int)30),
        HASP_FEATURE_NOT_FOUND = unchecked((int)31),
        HASP_NO_LOG = unchecked((int)32),
        HASP_LOCAL_COMM_ERR = unchecked((int)33),
        HASP_UNKNOWN_VCODE = unchecked((int)34),
        HASP_INV_SPEC = unchecked((int)35),
        HASP_INV_SCOPE = unchecked((int)36),
        HASP_TOO_MANY_KEYS = unchecked((int)37),
        HASP_TOO_MANY_USERS = unchecked((int)38),
        HASP_BROKEN_SESSION = unchecked((int)39),
        HASP_REMOTE_COMM_ERR = unchecked((int)40),
        HASP_FEATURE_EXPIRED = unchecked((int)41),
        HASP_OLD_LM = unchecked((int)42),
        HASP_DEVICE_ERR = unchecked((int)43),
        HASP_UPDATE_BLOCKED = unchecked((int)44),
        HASP_TIME_ERR = unchecked((int)45),
        HASP_SCHAN_ERR = unchecked((int)46),
        HASP_STORAGE_CORRUPT = unchecked((int)47),
        HASP_NO_VLIB = unchecked((int)48),
        HASP_INV_VLIB = unchecked((int)49),
        HASP_SCOPE_RESULTS_EMPTY = unchecked((int)50),
        HASP_VM_DETECTED = unchecked((int)51),
        HASP_HARDWARE_MODIFIED = unchecked((int)52),
        HASP_USER_DENIED = unchecked((int)53),
        HASP_UPDATE_TOO_OLD = unchecked((int)54),
        HASP_UPDATE_TOO_NEW = unchecked((int)55),
        HASP_OLD_VLIB = unchecked((int)56),
        HASP_UPLOAD_ERROR = unchecked((int)57),
        HASP_INV_RECIPIENT = unchecked((int)58),
        HASP_INV_DETACH_ACTION = unchecked((int)59),
        HASP_TOO_MANY_PRODUCTS = unchecked((int)60),
        HASP_INV_PRODUCT = unchecked((int)61),
        HASP_UNKNOWN_RECIPIENT = unchecked((int)62),
        HASP_INV_DURATION = unchecked((int)63),
        HASP_CLONE_DETECTED = unchecked((int)64),
        /// <summary>
        /// The numbering jumps here from 64 to 400, and no member has a value in between.
        /// </summary>
        HASP_NO_API_DYLIB = unchecked((int)400),
        HASP_INV_API_DYLIB = unchecked((int)401),
        /// <summary>
        /// 501 is declared before 500; declaration order does not change values, and Enum.GetValues
        /// returns them sorted by value, with 500 first.
        /// </summary>
        HASP_INVALID_PARAMETER = unchecked((int)501),
        HASP_INVALID_OBJECT = unchecked((int)500),
        HASP_ALREADY_LOGGED_IN = unchecked((int)502),
        HASP_ALREADY_LOGGED_OUT = unchecked((int)503),
        HASP_OPERATION_FAILED = unchecked((int)525),
        HASP_NO_EXTBLOCK = unchecked((int)600),
        HASP_INV_PORT_TYPE = unchecked((int)650),
        HASP_INV_PORT = unchecked((int)651),
        HASP_NOT_IMPL = unchecked((int)698),
        HASP_INT_ERR = unchecked((int)699),
        /// <summary>
        /// Only these three members lie above 699, and no member has a value between them.
        /// </summary>
        HASP_FIRST_HELPER = unchecked((int)2001),
        HASP_FIRST_HASP_ACT = unchecked((int)3001),
        HASP_NEXT_FREE_VALUES = unchecked((int)5001),
    }
}
