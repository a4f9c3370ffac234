// Stand-in for the System.Net.Json library, which no registry serves: what the program calls, on Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Net.Json
{
    public class JsonStringValue : JProperty
    {
        public JsonStringValue(String name, String value) : base(name, value) { }
    }

    public class JsonObjectCollection : JObject
    {
        public override String ToString()
        {
            return ToString(Formatting.None);
        }
    }
}
