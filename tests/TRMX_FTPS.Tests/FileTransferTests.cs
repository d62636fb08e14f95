/*
 * Sets fields directly and asserts how FTP URLs, host names and slashes are handled, and when
 * server, listing-line and export records count as valid.
 */
using System;
using TRMX_FTPS;
using Xunit;

public class FileTransferTests
{
	[Fact]
	public void ftpUrlForDirectoryAndFile()
	{
		FtpConnectionParams prms = new FtpConnectionParams();
		prms.strHostName = "ftp.example.org";
		prms.nPort = 21;
		// Backslashes count as slashes, and repeated separators at both ends collapse. The
		// absolute path gets a %2F prefix, and a directory ends in exactly one slash.
		Assert.Equal("ftp://ftp.example.org:21/%2F/pub/files/", prms.makeFtpConnectionURL("\\/pub\\files/\\", false));
		// A port of 0 leaves the port out of the URL.
		prms.nPort = 0;
		Assert.Equal("ftp://ftp.example.org/%2F/pub/files/a.txt", prms.makeFtpConnectionURL("/pub/files/a.txt", true));
		// An empty directory path still gets a trailing slash, while a null file path yields just
		// the bare host.
		Assert.Equal("ftp://ftp.example.org/", prms.makeFtpConnectionURL("", false));
		Assert.Equal("ftp://ftp.example.org", prms.makeFtpConnectionURL(null, true));
		prms.strHostName = "ftp.example.org:21";
		// A host name carrying its own port fails the host check, so the builder returns an empty
		// string.
		Assert.Equal("", prms.makeFtpConnectionURL("/pub", false));
	}

	[Fact]
	public void hostNameCheck()
	{
		FtpConnectionParams prms = new FtpConnectionParams();
		prms.strHostName = "ftp.example.org";
		Assert.True(prms.isHostNameGood());
		Assert.False(FtpConnectionParams.isUriNameGood("ftp example.org", false));
		Assert.False(FtpConnectionParams.isUriNameGood("host:21", true));
		Assert.False(FtpConnectionParams.isUriNameGood("hóst", true));
		Assert.False(FtpConnectionParams.isUriNameGood("", false));
		// With the second argument true, null, empty or blank names pass; with false, they fail.
		Assert.True(FtpConnectionParams.isUriNameGood("", true));
		Assert.True(FtpConnectionParams.isUriNameGood(null, true));
		Assert.True(FtpConnectionParams.isUriNameGood(" ", true));
		Assert.False(FtpConnectionParams.isUriNameGood(null, false));
		Assert.False(FtpConnectionParams.isUriNameGood(" ", false));
	}

	[Fact]
	public void slashTrimming()
	{
		// Only the leading or the trailing run of either slash kind is removed. An all-slash
		// string and null both give an empty string.
		Assert.Equal("a/b\\/", FtpConnectionParams.removeFirstSlash("\\/a/b\\/"));
		Assert.Equal("\\/a/b", FtpConnectionParams.removeLastSlash("\\/a/b\\/"));
		Assert.Equal("", FtpConnectionParams.removeFirstSlash("/\\/"));
		Assert.Equal("", FtpConnectionParams.removeLastSlash("/\\/"));
		Assert.Equal("", FtpConnectionParams.removeFirstSlash(null));
		Assert.Equal("", FtpConnectionParams.removeLastSlash(null));
	}

	/// <summary>
	/// Only SRVR_T_UNKNOWN is invalid, and each type maps to a fixed English name.
	/// </summary>
	[Theory]
	[InlineData(ServerTrmxType.SRVR_T_UNKNOWN, false, "Unknown")]
	[InlineData(ServerTrmxType.SRVR_T_UNIX, true, "Unix/Linux")]
	[InlineData(ServerTrmxType.SRVR_T_DOS, true, "Windows/DOS")]
	[InlineData(ServerTrmxType.SRVR_T_SSH, true, "SSH")]
	internal void serverType(ServerTrmxType type, bool bValid, string strName)
	{
		ServerInfo info = new ServerInfo();
		info.srvrTrmxType = type;
		Assert.Equal(bValid, info.isValid());
		Assert.Equal(strName, info.getServerTrmxTypeAsEnglishString());
	}

	[Fact]
	public void listingLineParts()
	{
		string strLine = "-rw-r--r-- 1 user my file.txt";
		LinePart part = new LinePart();
		Assert.False(part.isValid());
		part.nOffsetChars = 0;
		part.nLen = 10;
		Assert.True(part.isValid());
		Assert.Equal("-rw-r--r--", part.getStringPart(strLine));
		Assert.True(part.isEqualTo(new LinePart { nOffsetChars = 0, nLen = 10 }));
		Assert.False(part.isEqualTo(new LinePart { nOffsetChars = 0, nLen = 0 }));
		part.nLen = 40;
		// Offset 0 plus 40 characters runs past the end of the 29-character line and throws.
		Assert.Throws<Exception>(() => part.getStringPart(strLine));
		part.nOffsetChars = 18;
		// A zero length means the rest of the line, so offset 18 gives the file name.
		part.nLen = 0;
		Assert.Equal("my file.txt", part.getStringPart(strLine));
		part.nOffsetChars = strLine.Length;
		// An offset equal to the line length throws even with zero length.
		Assert.Throws<Exception>(() => part.getStringPart(strLine));

		DirListName name = new DirListName();
		Assert.False(name.isFilled());
		// Index 0 counts as filled, so the unfilled default must differ from 0.
		name.nIndexMatch = 0;
		Assert.True(name.isFilled());
	}

	[Fact]
	public void dbExportReportsFirstMissingField()
	{
		DbExportInfo info = new DbExportInfo();
		string strErr;
		// Fields are checked in a fixed order and only the first missing one is reported. On
		// success, the message is empty.
		Assert.False(info.isConnectionInfoValid(out strErr));
		Assert.Equal("Specify database type with MYSQL parameter", strErr);
		info.dbType = DbExportType.DXTP_MY_SQL;
		Assert.False(info.isConnectionInfoValid(out strErr));
		Assert.Equal("Specify database name after DBNM parameter", strErr);
		info.strDbName = "shop";
		Assert.False(info.isConnectionInfoValid(out strErr));
		Assert.Equal("Specify database user name after DBUSR parameter", strErr);
		info.strDbUser = "admin";
		Assert.False(info.isConnectionInfoValid(out strErr));
		Assert.Equal("Specify local file path to save database into after DBFILE parameter", strErr);
		info.strSaveToFileName = "shop.sql";
		Assert.True(info.isConnectionInfoValid(out strErr));
		Assert.Equal("", strErr);
	}
}
