// Stand-in for the DevExpress ImageCollection and its serialized ImageCollectionStreamer: keeps the settings the designer makes and holds no images.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
	public class ImageCollectionStreamer
	{
	}

	public class ImageCollection : Component, ISupportInitialize
	{
		public ImageCollection(IContainer container)
		{
			container.Add(this);
		}

		public ImageCollectionStreamer ImageStream { get; set; }
		public Size ImageSize { get; set; } = new Size(16, 16);

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}
