using System;
using Renci.SshNet.Sftp;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace TRMX_FTPS
{
	class FtpConnectionParams
	{
		public ServerConnType connType = ServerConnType.SCT_SFTP_SSH;
		public string strHostName = "";
		public uint nPort;
		public System.Net.NetworkCredential credentials;
		public YesNoUnknown setUploadPermissions = YesNoUnknown.Unknown;
		public byte[] sshKeyFingerprint;
		public Renci.SshNet.ConnectionInfo sshConnInfo;
		public Renci.SshNet.SftpClient sshSFTP;
		public bool bMakeFilenamesSafe4WinExplorer;
		public string makeFtpConnectionURL(string strDirPath, bool bIsFile)
		{
			string strHost = "";

			if (isHostNameGood())
			{
				strHost = "ftp://" + strHostName;
				// A port of 0 leaves the port out of the URL.
				if (nPort > 0)
				{
					strHost = strHost + ":" + nPort.ToString();
				}

				string strServerPath = "";

				{	/* Add input path */
					string strPath = removeLastSlash(removeFirstSlash(strDirPath));
					if (!string.IsNullOrWhiteSpace(strPath))
					{
						if (!string.IsNullOrWhiteSpace(strServerPath))
						{
							strServerPath += "/";
						}
						strServerPath += strPath;
					}
				}
				if (!string.IsNullOrWhiteSpace(strServerPath))
				{
					// The encoded slash after the host makes the path count from the server root
					// rather than the login directory.
					strHost = strHost + "/%2F/" + removeFirstSlash(strServerPath);
				}
				// Directory URLs end with "/", and file URLs do not.
				if (!bIsFile && !string.IsNullOrWhiteSpace(strHost))
				{
					strHost += "/";
				}
				// This runs last so that backslashes from both the path and the added separators
				// become forward slashes.
				strHost = strHost.Replace('\\', '/');
			}
			return strHost;
		}
		public bool isHostNameGood()
		{
			return isUriNameGood(strHostName, false);
		}
		/// <summary>
		/// Null or whitespace-only names give bAllowEmpty. Otherwise any control character, space,
		/// colon or non-ASCII character rejects the name, so a port cannot be written into the host
		/// string.
		/// </summary>
		public static bool isUriNameGood(string strName, bool bAllowEmpty)
		{
			if (string.IsNullOrWhiteSpace(strName))
			{
				return bAllowEmpty;
			}

			for (int q = 0; q < strName.Length; q++)
			{
				char ch = strName[q];
				if (ch <= ' ' || ch == '\t' || ch == '\n' || ch == '\r' || ch == ':' || ch >= 128)
				{
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Strips a whole run of leading "/" or "\", so "/\a/" becomes "a/". Null and all-slash
		/// input give "".
		/// </summary>
		public static string removeFirstSlash(string strName)
		{
			string strRes = "";

			if (strName != null)
			{
				strRes = strName;
				int nChar;
				for (nChar = 0; nChar < strRes.Length; nChar++)
				{
					char ch = strRes[nChar];
					if ((ch != '\\') && (ch != '/'))
					{
						break;
					}
				}
				if (nChar > 0)
				{
					strRes = strRes.Substring(nChar);
				}
			}

			return strRes;
		}

		public static string removeLastSlash(string strName)
		{
			string strRes = "";
			if (strName != null)
			{
				strRes = strName;
				int nChar;
				for (nChar = strRes.Length - 1; nChar >= 0; nChar--)
				{
					char ch = strRes[nChar];
					if ((ch != '\\') && (ch != '/'))
					{
						break;
					}
				}
				// nChar stops at the last non-slash index, or -1 if every character is a slash.
				// For "a/b//" (length 5), nChar is 2, so the count is 5-1-2=2 and the result is
				// "a/b". For "//" the result is "".
				int nCharCount = strRes.Length - 1 - nChar;
				if (nCharCount > 0)
				{
					strRes = strRes.Substring(0, strRes.Length - nCharCount);
				}
			}

			return strRes;
		}
	};

	class ServerInfo
	{
		public ServerTrmxType srvrTrmxType;
		public bool isValid()
		{
			return (srvrTrmxType != ServerTrmxType.SRVR_T_UNKNOWN);
		}
		public string getServerTrmxTypeAsEnglishString()
		{
			switch (srvrTrmxType)
			{
				case ServerTrmxType.SRVR_T_UNIX:
					return "Unix/Linux";
				case ServerTrmxType.SRVR_T_DOS:
					return "Windows/DOS";
				case ServerTrmxType.SRVR_T_SSH:
					return "SSH";
				default:
					return "Unknown";
			}
		}
	};

	public class LinePart
	{
		/// <summary>
		/// -1 in either field marks the part as unset; isValid needs both to be zero or more.
		/// </summary>
		public int nOffsetChars = -1;
		public int nLen = -1;

		public bool isValid()
		{
			return (nOffsetChars >= 0 && nLen >= 0);
		}
		public bool isEqualTo(LinePart part)
		{
			return (part.nOffsetChars == nOffsetChars && part.nLen == nLen);
		}
		public string getStringPart(string str)
		{
			string strRes = "";
			// A length of 0 means "from the offset to the end of the line". An offset at or past
			// the end throws instead of returning "".
			if (nLen == 0)
			{
				if (nOffsetChars < str.Length)
				{
					strRes = str.Substring(nOffsetChars);
				}
				else
				{
					throw new Exception("Unexpected formatting, Ln1=" + nOffsetChars.ToString() + ", Ln2=" + str.Length.ToString() + ", Line: \"" + str + "\"");
				}
			}
			else
			{
				// Both the start and the end must fit inside the line. For example, offset 4 and
				// length 3 on "abcdefg" give "efg".
				if (nOffsetChars < str.Length && nOffsetChars + nLen <= str.Length)
				{
					strRes = str.Substring(nOffsetChars, nLen);
				}
				else
				{
					throw new Exception("Unexpected formatting, Ln1=" + nOffsetChars.ToString() + ", Ln2=" + str.Length.ToString() + ", Ln3=" + nLen.ToString() + ", Line: \"" + str + "\"");
				}
			}
			return strRes;
		}
	};

	public class LineGuessRes
	{
		public bool bGuessRes = false;
		public LinePart partName;
		public LinePart partPermissions;
		public int uiFlags = 0;
	};

	public class DirItemInfo
	{
		public DirItemType type;
		public string strSrvrName = "";
		public string strLocalName = "";
		public ulong uiSize;
		public string strPermissions = "";
	};

	class FtpTransferStats
	{
		public ServerConnType connUsed;
		public bool bWithSubdirs;
		public ulong uicntFaults = 0;
		public ulong uicntTotalFiles = 0;
		public ulong uicntTotalDirs = 0;
		public ulong uicbTotalSize = 0;
		public ServerInfo srvrInfo = new ServerInfo();
	};

	public class DirListName
	{
		public string strFullListing;
		public LinePart partName;
		public LinePart partPermissions;
		/// <summary>
		/// Stays -1 until a match index is stored, and isFilled reports exactly that.
		/// </summary>
		public int nIndexMatch = -1;
		public bool isFilled()
		{
			return nIndexMatch != -1;
		}
	}

	public class DirLstNm
	{
		public string strFullListing;
		public bool bMatched = false;
		public string strNameOnly;
		public string strPermissions;
	}

	public class DbExportInfo
	{
		public DbExportType dbType;
		public string strDbHost = "";
		public string strDbName = "";
		public string strDbUser = "";
		public System.Security.SecureString secDbPwd = new System.Security.SecureString();
		public string strTempSrvDir = "";
		public string strSaveToFileName = "";
		/// <summary>
		/// Only the MySQL type passes. The database name, the user and the save file are checked in
		/// that order, and the first one missing sets strOutErrDesc. The host and password are not
		/// checked.
		/// </summary>
		public bool isConnectionInfoValid(out string strOutErrDesc)
		{
			strOutErrDesc = "";
			if (dbType == DbExportType.DXTP_MY_SQL)
			{
				if (!string.IsNullOrWhiteSpace(strDbName))
				{
					if (!string.IsNullOrWhiteSpace(strDbUser))
					{
						if (!string.IsNullOrWhiteSpace(strSaveToFileName))
						{
							return true;
						}
						else
						{
							strOutErrDesc = "Specify local file path to save database into after DBFILE parameter";
						}
					}
					else
					{
						strOutErrDesc = "Specify database user name after DBUSR parameter";
					}
				}
				else
				{
					strOutErrDesc = "Specify database name after DBNM parameter";
				}
			}
			else
			{
				strOutErrDesc = "Specify database type with MYSQL parameter";
			}

			return false;
		}
	};

}
