/*
 * Declares binary text encodings, and the digest schemes as combinable flags, where both schemes
 * together equal 3.
 */
using System;

namespace SharpOnvifCommon.Security
{
	public enum BinarySerializationType
	{
		Hex,
		Base64
	}

	[Flags]
    public enum DigestAuthentication
    {
	    None            = 0x0000,
	    WsUsernameToken = 0x0001,
	    HttpDigest      = 0x0002,
    }
}
