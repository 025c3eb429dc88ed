/*
 * RibbonImageSource holds up to two ThemedImageCache objects: a small one built at size 16 and a
 * large one at size 32. Each cache can be created from a URI or an image, or merged in from
 * another RibbonImageSource. GetThemedImageSource picks the cache by size and indexes it with a
 * theme suffix. Every setter replaces the whole cache for its size, so setting Image after
 * ImageUri discards the URI-based cache. RibbonImageSourceConverter turns a string or Uri into a
 * source that has only the small image, resolving relative URIs against the markup's base URI.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Markup;

namespace Seltevel.Private.Windows
{
	[TypeConverter(typeof(RibbonImageSourceConverter))]
	public class RibbonImageSource : BitmapSource, IDisposable
	{
		/// <summary>
		/// Small cache, built at size 16. It stays null until a constructor URI, a setter or
		/// MergeImage supplies it.
		/// </summary>
		protected ThemedImageCache	m_smallImage;
		protected ThemedImageCache m_largeImage;

		public RibbonImageSource(Uri smallUri, Uri largeUri)
		{
			// Read image that can be themed
            if (smallUri != null)
            {
                m_smallImage = new ThemedImageCache(smallUri, 16);
            }
            if (largeUri != null)
			{
				m_largeImage = new ThemedImageCache(largeUri, 32);
			}

		}


		public RibbonImageSource()
		{ }
		#region Methodes

		/// <summary>
		/// Returns null when the cache for the requested size was never set; otherwise the cache's
		/// indexer resolves the theme suffix.
		/// </summary>
		public ImageSource GetThemedImageSource(bool large, string themeSuffix) 
		{
			if (large)
				return (m_largeImage != null ? m_largeImage[themeSuffix] : null);
			else
				return (m_smallImage != null ? m_smallImage[themeSuffix] : null);
		}

		private void DoThemeCleanUp()
		{
		}
		/// <summary>
		/// With an existing small cache, the source's small cache is merged into it. Otherwise a
		/// new 16-pixel cache is built from the source's ImageUri, falling back to its Image only
		/// when that URI is null.
		/// </summary>
		internal void MergeImage(RibbonImageSource source)
		{
			if (m_smallImage != null)
				m_smallImage.MergeImage(source.m_smallImage);
			else
			{
				if (source.ImageUri != null)
					m_smallImage = new ThemedImageCache(source.ImageUri, 16);
				else
					m_smallImage = new ThemedImageCache(source.Image, 16);
			}
		}

		internal  void ResetImage()
		{
			m_smallImage = null;
		}

		/// <summary>
		/// With no large cache yet, a new 32-pixel cache is built from the source's ImageUri, or
		/// from its Image when the URI is null.
		/// </summary>
		internal void MergeLargeImage(RibbonImageSource source)
		{
			if (m_largeImage != null)
				m_largeImage.MergeImage(source.m_smallImage);
			else
			{
				if (source.ImageUri != null)
					m_largeImage = new ThemedImageCache(source.ImageUri, 32);
				else
					m_largeImage = new ThemedImageCache(source.Image, 32);
			}
		}

		internal void ResetLargeImage()
		{
			m_largeImage = null;
		}

		#endregion

		#region Proprietes

		public ImageSource Image
		{
			get
			{
				return (m_smallImage == null ? null : m_smallImage.Image);
			}
			set
			{
				m_smallImage = new ThemedImageCache(value, 16);
			}

		}

		public Uri ImageUri
		{
			get
			{
				return (m_smallImage == null ? null : m_smallImage.ImageUri);
			}
			set
			{
				m_smallImage = new ThemedImageCache( value, 16);
			}
		}

		public ThemedImageCache ImageThemed
		{
			get
			{
				return m_smallImage;
			}
		}

		public ImageSource LargeImage
		{
			get
			{
				return (m_largeImage == null ? null : m_largeImage.Image);
			}
			set
			{
				m_largeImage = new ThemedImageCache(value, 32);
			}
		}


		public Uri LargeImageUri
		{
			get
			{
				return (m_largeImage == null ? null : m_largeImage.ImageUri);
			}
			set
			{
				m_largeImage = new ThemedImageCache(value, 32);
			}
		}

		public ThemedImageCache LargeImageThemed
		{
			get
			{
				return m_largeImage;
			}
		}

		#endregion
		#region IDisposable 

		/// <summary>
		/// Freezable needs this factory for cloning and freezing; it returns an instance with both
		/// caches null.
		/// </summary>
		protected override Freezable CreateInstanceCore()
		{
			return new RibbonImageSource();
		}
		 

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoThemeCleanUp();
			}
		}
		/// <summary>
		/// Runs the disposing path and then suppresses finalization for this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}

	public class RibbonImageSourceConverter : TypeConverter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{ 
			Uri uri;        
			IUriContext  uriContext;
			RibbonImageSource imgSrc = null;            
			// Callers may pass either a string or a Uri; anything else fails the cast below.
			string uriString = value as string; // Check Uri here because Uri.ctor accepts string conversion through reflection.
			try 
			{ 
				uri = null;                 
				if (uriString != null ) 
				{                     
					uri = new Uri(uriString, UriKind.RelativeOrAbsolute);                  
				}
				else
				{ 
					uri = (Uri) value;
				} 
				if ( !uri.IsAbsoluteUri)
				{ 
					if ( context != null) 
					{ 
						uriContext = (IUriContext ) context.GetService(typeof(IUriContext)); 
						if (uriContext != null && uriContext.BaseUri != null)
						{ 
							uri = new Uri(uriContext.BaseUri, uri.OriginalString); 
						} 
					}
				}  
				if (  uri != null)
				{
					// Only the small image is set; the large cache stays null.
					imgSrc = new RibbonImageSource(uri, null);
				}
			} 
			catch  ( UriFormatException ) 
			{ 
				// A malformed URI string produces a null result instead of an exception.
				return imgSrc;
			}

			return imgSrc;
        } 
 
	} 
}
