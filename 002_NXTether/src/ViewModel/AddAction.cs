/*
 * Immutable key/value pair: the constructor stores both strings, and GetKey and GetValue return
 * them unchanged.
 */
namespace NXTether.ViewModel
{
	public class AddAction
	{
		private readonly string _key;
		private readonly string _value;

		public AddAction(string key, string value)
		{
			_key = key;
			_value = value;
		}
		public string GetKey(){

			return _key;
		}
		public string GetValue()
		{
			return _value;
		}
		

	}
}
