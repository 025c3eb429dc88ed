namespace Seltevel.Private.Windows
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using System.Security;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Holds one neutral toolbar image plus lazily built themed variants. Each variant is looked up
    /// once per suffix and cached, including fallbacks to the neutral image.
    /// </summary>
    public class ThemedImageCache
    {
        protected ImageSource m_source;
        protected Uri m_uri;
        private int m_preferredSize;
        private Dictionary<string, ImageSource> m_themedImages;
        public ThemedImageCache(Uri neutralUri, int preferredSize)
        {
            this.m_uri = neutralUri;
            this.m_preferredSize = preferredSize;
        }

        public ThemedImageCache(ImageSource neutralSource, int preferredSize)
        {
            this.m_preferredSize = preferredSize;
            this.Image = neutralSource;
        }

        /// <summary>
        /// A null or empty suffix returns the neutral image. The first request for a suffix fixes
        /// the cached result, so a themed file added later is not seen until ResetImage clears the
        /// cache.
        /// </summary>
        public ImageSource this[string themeSuffix]
        {
            get
            {
                ImageSource imageSource = null;
                if (string.IsNullOrEmpty(themeSuffix))
                {
                    return this.Image;
                }
                if (this.m_themedImages == null)
                {
                    // The dictionary is created on first themed request; capacity 2 expects only a
                    // few theme suffixes.
                    this.m_themedImages = new Dictionary<string, ImageSource>(2);
                }
                if (!this.m_themedImages.TryGetValue(themeSuffix, out imageSource))
                {
                    if (this.m_uri != null)
                    {
                        imageSource = this.GetImageSource(this.GetThemedUri(themeSuffix));
                        if (imageSource == null)
                        {
                            // When no themed file exists next to the neutral image, the neutral
                            // image is cached under this suffix, so later calls skip the file
                            // probe.
                            imageSource = this.Image;
                        }
                    }
                    else
                    {
                        imageSource = this.Image;
                    }
                    // Add throws on a duplicate key, which cannot happen here because TryGetValue
                    // just failed for this suffix.
                    this.m_themedImages.Add(themeSuffix, imageSource);
                }
                return imageSource;
            }
        }

        public ImageSource Image
        {
            get
            {
                // A source set directly is kept as is; otherwise it is decoded from the URI on
                // first access and cached. A failed decode leaves it null and is retried on the
                // next access.
                if (this.m_source == null)
                {
                    Uri imageUri = this.m_uri;
                    if (imageUri != null)
                    {
                        this.m_source = this.GetImageSource(imageUri);
                    }
                }
                return this.m_source;
            }
            set
            {
                if (m_source != value)
                {
                    m_source = value;
                    // The URI is cleared first so it never points at a previous image. It is then
                    // recovered from the new source if possible, either through a type converter
                    // or through a UriSource property such as the one BitmapImage has. Themed
                    // variants of the previous image are dropped.
                    m_uri = null;
                    m_themedImages = null;
                    if (value != null)
                    {
                        TypeConverter targetTypeConverter;
                        object obj2;
                        try
                        {
                            TypeConverter converter = TypeDescriptor.GetConverter(m_source.GetType());
                            if ((converter != null) && converter.CanConvertTo(typeof(Uri)))
                            {
                                m_uri = (Uri)converter.ConvertTo(m_source, typeof(Uri));
                                // A converter result wins, and the reflection path below is
                                // skipped.
                                return;
                            }
                        }
                        catch (NotSupportedException)
                        {
                        }
                        catch (IOException)
                        {
                        }
                        Type memberType = m_source.GetType();
                        string name = "UriSource";
                        PropertyInfo property = memberType.GetProperty(name, typeof(Uri));
                        if (property != null)
                        {
                            obj2 = property.GetValue(m_source);
                            if (obj2 != null)
                            {
                                try
                                {
                                    targetTypeConverter = TypeDescriptor.GetConverter(typeof(Uri));
                                    if ((targetTypeConverter != null) && targetTypeConverter.CanConvertFrom(obj2.GetType()))
                                    {
                                        m_uri = (Uri)targetTypeConverter.ConvertFrom(obj2);
                                    }
                                }
                                catch (NotSupportedException)
                                {
                                }
                                catch (IOException)
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        public Uri ImageUri
        {
            get
            {
                return this.m_uri;
            }
            set
            {
                if (this.m_uri != value)
                {
                    this.m_uri = value;
                    // Changing the URI drops the decoded image and its themed variants so that they
                    // are reloaded from the new location on next access.
                    this.m_source = null;
                    this.m_themedImages = null;
                }
            }
        }
        internal ImageSource GetImageSource(Uri uri)
        {
            if (uri != null)
            {
                ReadOnlyCollection<BitmapFrame> bitmapFrames = LoadImageFromUri(uri);
                if (bitmapFrames != null)
                {
                    BitmapFrame frame = null;
                    // Chooses the frame closest to the preferred width, with exact matches taking
                    // priority. A frame larger than wanted costs ten times its pixel difference.
                    // For example, with a preferred width of 32, a 24 px frame costs 8 and a 48 px
                    // frame costs 160, so the 24 px frame wins. A preferred size of 0 or less
                    // takes the first frame.
                    int num5 = -1;
                    for (int i = 0; i < bitmapFrames.Count; i++)
                    {
                        BitmapFrame frame2 = bitmapFrames[i];
                        if (this.m_preferredSize > 0)
                        {
                            int num2 = this.m_preferredSize - frame2.PixelWidth;
                            if (num2 != 0)
                            {
                                int num4 = (num2 < 0) ? (num2 * -10) : num2;
                                // Ties keep the earlier frame. The first frame is always accepted
                                // so that the comparison has a baseline.
                                if ((num4 < num5) || (frame == null))
                                {
                                    frame = frame2;
                                    num5 = num4;
                                }
                                continue;
                            }
                        }
                        frame = frame2;
                        break;
                    }
                    return frame;
                }
            }
            return null;
        }

        internal void MergeImage(ThemedImageCache source)
        {
            // The URI is set before the image because setting ImageUri nulls the source. The Image
            // setter clears the URI and can't always derive it from the copied source, so the
            // source's URI is copied again.
            this.ImageUri = source.m_uri;
            this.Image = source.Image;
            this.m_uri = source.m_uri;
        }
        internal void ResetImage()
        {
            this.ImageUri = null;
            // Clearing the cache forces themed variants to be probed again against the new image.
            this.m_themedImages = null;
        }

        protected Uri GetThemedUri(string themeSuffix)
        {
            if (this.m_uri == null)
            {
                return null;
            }
            // Uri.Scheme throws for relative URIs. Those are treated as file paths, so "file" is
            // the fallback, and their original string is the path.
            string scheme = "file";
            try
            {
                scheme = this.m_uri.Scheme;
            }
            catch (InvalidOperationException)
            {
            }
            if (scheme == "file")
            {
                string localPath = this.m_uri.IsAbsoluteUri ? this.m_uri.LocalPath : this.m_uri.OriginalString;
                if (localPath != null)
                {
                    string str3 = Path.GetExtension(localPath);
                    // The suffix goes before the extension. For example, "C:\\img\\open.png" with
                    // suffix "dark" becomes "C:\\img\\open_dark.png". Without an extension the
                    // suffix is appended.
                    string path = string.Concat(localPath, "_", themeSuffix);
                    if (!string.IsNullOrEmpty(str3))
                    {
                        int startIndex = localPath.LastIndexOf(str3);
                        path = localPath.Insert(startIndex, "_" + themeSuffix);
                    }
                    // A null result means the caller falls back to the neutral image.
                    if (!File.Exists(path))
                    {
                        return null;
                    }
                    Uri result = null;
                    Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out result);
                    return result;
                }
            }
            if (scheme == "res")
            {
                // For "res" URIs the third-to-last segment is treated as the resource file name,
                // and the earlier segments form the file path that must exist on disk.
                int length = this.m_uri.Segments.Length;
                if (length < 3)
                {
                    return null;
                }
                string str4 = this.m_uri.Segments[length - 3];
                if (str4 == null)
                {
                    return null;
                }
                string str5 = this.m_uri.Segments[0];
                for (int i = 1; i < (length - 3); i++)
                {
                    str5 = str5 + this.m_uri.Segments[i];
                }
                // Segments keep their trailing '/', which is stripped before the extension is
                // located and restored in newValue.
                string str7 = str4.Remove(str4.Length - 1);
                string str8 = Path.GetExtension(str7);
                if (!string.IsNullOrEmpty(str8))
                {
                    int index = str7.LastIndexOf(str8);
                    str7 = str7.Insert(index, "_" + themeSuffix);
                }
                else
                {
                    str7 = str7 + "_" + themeSuffix;
                }
                string newValue = str7 + "/";
                string originalString = this.m_uri.ToString();
                // The segment is matched together with the path before it, so that only the
                // resource segment is replaced.
                originalString = originalString.Replace(str5 + str4, str5 + newValue);
                str5 = str5 + str7;
                if (!File.Exists(str5))
                {
                    return null;
                }
                Uri uri = null;
                Uri.TryCreate(originalString, UriKind.RelativeOrAbsolute, out uri);
                return uri;
            }
            return null;
        }

        private static ReadOnlyCollection<BitmapFrame> LoadImageFromUri(Uri uri)
        {
            try
            {
                // Decode or I/O failures return null, so callers fall back rather than throw.
                BitmapDecoder decoder = System.Windows.Media.Imaging.BitmapDecoder.Create(uri, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                if (decoder != null)
                {
                    return decoder.Frames;
                }
            }
            catch (IOException)
            {
            }
            catch (NotSupportedException)
            {
            }
            catch (FormatException)
            {
            }
            return null;
        }
    }
}
