// Stand-in game server: the game's own cipher (com.quavovel.bball.api.EncryptionHandler), used for requests,
// headers and answers, as the client does.
using com.quavovel.bball.api;

namespace GameServerStub
{
	static class Cipher
	{
		public static string Encrypt(string clear) { return EncryptionHandler.EncryptIt(clear); }
		public static string Decrypt(string cipher) { return EncryptionHandler.DecryptIt(cipher); }
	}
}
