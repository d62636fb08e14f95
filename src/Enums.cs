/*
 * Declares enumerations for connection kind, yes/no/unknown answers, server type, directory item
 * type and database export type.
 */
namespace TRMX_FTPS
{
	enum ServerConnType
	{
		SCT_SFTP_SSH
	};

	enum YesNoUnknown
	{
		Yes,
		No,
		Unknown
	};

	enum ServerTrmxType
	{
		SRVR_T_UNKNOWN,
		SRVR_T_UNIX,
		SRVR_T_DOS,
		SRVR_T_SSH
	};

	public enum DirItemType
	{
	};

	public enum DbExportType
	{
		DXTP_UNKNOWN,
		DXTP_MY_SQL
	};
}
