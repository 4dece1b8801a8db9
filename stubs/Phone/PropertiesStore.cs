// Stand-in phone: keeps Application.Properties in a file beside the program, written with
// DataContractSerializer as the phone platforms write theirs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

[assembly: Dependency(typeof(Phone.PropertiesStore))]

namespace Phone
{
	public class PropertiesStore : IDeserializer
	{
		public static readonly string Path = System.IO.Path.Combine(AppContext.BaseDirectory, "properties.xml");

		static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

		/// <summary>
		/// Reads synchronously and lets a bad file throw, where the platform deserializers run on a
		/// task and catch errors.
		/// </summary>
		public Task<IDictionary<string, object>> DeserializePropertiesAsync()
		{
			if (!File.Exists(Path))
				return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
			using (var stream = File.OpenRead(Path))
				return Task.FromResult((IDictionary<string, object>)serializer.ReadObject(stream));
		}

		public Task SerializePropertiesAsync(IDictionary<string, object> properties)
		{
			using (var stream = File.Create(Path))
				serializer.WriteObject(stream, new Dictionary<string, object>(properties));
			return Task.CompletedTask;
		}
	}
}
