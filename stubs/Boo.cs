// Stand-in for Boo.Lang.Hash from the Boo runtime: a Hashtable.
namespace Boo.Lang {
	public class Hash : System.Collections.Hashtable {}
}
