/*
 * Holds a neutral image and hands out per-theme variants of it. The neutral image is either given
 * directly or decoded lazily from a URI, and the URI is recovered from a given image where
 * possible. The indexer builds a themed location from the neutral URI by inserting "_" plus the
 * suffix before the file extension, for "file" and "res" URIs only. It checks that the file
 * exists, decodes it, falls back to the neutral image, and remembers the result per suffix.
 * Setting Image or ImageUri clears the other field and the per-theme results so that they stay
 * consistent.
 */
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

    public class ThemedImageCache
    {
        /// <summary>
        /// Neutral image. It stays null until the first Image read when only a URI is known, and
        /// again after ImageUri changes.
        /// </summary>
        protected ImageSource m_source;
        /// <summary>
        /// Neutral location, and the base every themed URI is derived from. When null, every theme
        /// suffix resolves to the neutral image.
        /// </summary>
        protected Uri m_uri;
        /// <summary>
        /// Target pixel width used to pick a frame from a multi-frame image. Zero or a negative
        /// value takes the first frame.
        /// </summary>
        private int m_preferredSize;
        /// <summary>
        /// Suffix-to-image results, created on first themed lookup. Fallbacks to the neutral image
        /// are stored too, so a missing themed file is searched for only once per suffix until the
        /// image or URI changes.
        /// </summary>
        private Dictionary<string, ImageSource> m_themedImages;
        /// <summary>
        /// Nothing is decoded here. The URI is first decoded when Image or the indexer is read.
        /// </summary>
        public ThemedImageCache(Uri neutralUri, int preferredSize)
        {
            this.m_uri = neutralUri;
            this.m_preferredSize = preferredSize;
        }

        /// <summary>
        /// Goes through the Image setter so that m_uri is derived from the source when the source
        /// allows it.
        /// </summary>
        public ThemedImageCache(ImageSource neutralSource, int preferredSize)
        {
            this.m_preferredSize = preferredSize;
            this.Image = neutralSource;
        }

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
                    this.m_themedImages = new Dictionary<string, ImageSource>(2);
                }
                if (!this.m_themedImages.TryGetValue(themeSuffix, out imageSource))
                {
                    if (this.m_uri != null)
                    {
                        // GetThemedUri returns null when no themed file exists, and GetImageSource
                        // then returns null too, which triggers the fallback below.
                        imageSource = this.GetImageSource(this.GetThemedUri(themeSuffix));
                        if (imageSource == null)
                        {
                            imageSource = this.Image;
                        }
                    }
                    else
                    {
                        imageSource = this.Image;
                    }
                    this.m_themedImages.Add(themeSuffix, imageSource);
                }
                return imageSource;
            }
        }

        /// <summary>
        /// The decode is retried on every read while it keeps failing, because m_source stays null
        /// as long as m_uri is set.
        /// </summary>
        public ImageSource Image
        {
            get
            {
                if (this.m_source == null)
                {
                    if (this.m_uri != null)
                    {
                        this.m_source = this.GetImageSource(this.m_uri);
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
                        object uriSource;
                        try
                        {
                            // The first attempt asks the source type's own converter. On success
                            // the UriSource route below is skipped.
                            TypeConverter converter = TypeDescriptor.GetConverter(m_source.GetType());
                            if ((converter != null) && converter.CanConvertTo(typeof(Uri)))
                            {
                                m_uri = (Uri)converter.ConvertTo(m_source, typeof(Uri));
                                return;
                            }
                        }
                        catch (NotSupportedException)
                        {
                        }
                        catch (IOException)
                        {
                        }
                        // The second attempt reads a public property named UriSource typed Uri
                        // through reflection. Source types without one leave m_uri null.
                        PropertyInfo property = m_source.GetType().GetProperty("UriSource", typeof(Uri));
                        if (property != null)
                        {
                            uriSource = property.GetValue(m_source);
                            if (uriSource != null)
                            {
                                try
                                {
                                    targetTypeConverter = TypeDescriptor.GetConverter(typeof(Uri));
                                    if ((targetTypeConverter != null) && targetTypeConverter.CanConvertFrom(uriSource.GetType()))
                                    {
                                        m_uri = (Uri)targetTypeConverter.ConvertFrom(uriSource);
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

        /// <summary>
        /// Setting the same URI again keeps the decoded image and the per-theme results.
        /// </summary>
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
        /// <summary>
        /// Decodes every frame at the URI and picks one by pixel width. An exact width match, or
        /// the first frame when no preferred size is set, ends the search. It returns null for a
        /// null URI, a failed decode or an image with no frames.
        /// </summary>
        internal ImageSource GetImageSource(Uri uri)
        {
            if (uri != null)
            {
                ReadOnlyCollection<BitmapFrame> bitmapFrames = LoadImageFromUri(uri);
                if (bitmapFrames != null)
                {
                    BitmapFrame frame = null;
                    int bestCost = -1;
                    for (int i = 0; i < bitmapFrames.Count; i++)
                    {
                        BitmapFrame candidate = bitmapFrames[i];
                        if (this.m_preferredSize > 0)
                        {
                            int difference = this.m_preferredSize - candidate.PixelWidth;
                            if (difference != 0)
                            {
                                // Frames wider than the target cost ten times as much per pixel as
                                // narrower ones. With a target of 32, a 48-pixel frame costs 160
                                // and a 24-pixel frame costs 8, so the 24-pixel frame wins.
                                int cost = (difference < 0) ? (difference * -10) : difference;
                                // The frame == null test accepts the first candidate while
                                // bestCost still holds its starting value of -1. Ties keep the
                                // earlier frame.
                                if ((cost < bestCost) || (frame == null))
                                {
                                    frame = candidate;
                                    bestCost = cost;
                                }
                                continue;
                            }
                        }
                        frame = candidate;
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
            // Reading source.Image can decode the source's image from its URI as a side effect.
            this.Image = source.Image;
            this.m_uri = source.m_uri;
        }
        /// <summary>
        /// The ImageUri setter clears m_source and the per-theme results only when the URI was
        /// non-null. When the URI was already null, only the per-theme results are cleared and
        /// m_source is kept.
        /// </summary>
        internal void ResetImage()
        {
            this.ImageUri = null;
            this.m_themedImages = null;
        }

        /// <summary>
        /// Returns null when there is no URI, when the themed file does not exist, or when the
        /// scheme is neither "file" nor "res".
        /// </summary>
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
                // Relative URIs have no LocalPath, so their original string is used as the path.
                string localPath = this.m_uri.IsAbsoluteUri ? this.m_uri.LocalPath : this.m_uri.OriginalString;
                if (localPath != null)
                {
                    string extension = Path.GetExtension(localPath);
                    // Without an extension the suffix is appended, so "icons/save" becomes
                    // "icons/save_dark".
                    string path = string.Concat(localPath, "_", themeSuffix);
                    if (!string.IsNullOrEmpty(extension))
                    {
                        // The suffix goes before the last occurrence of the extension, so
                        // "a.png/b.png" becomes "a.png/b_dark.png".
                        int startIndex = localPath.LastIndexOf(extension);
                        path = localPath.Insert(startIndex, "_" + themeSuffix);
                    }
                    // A relative path is checked against the process's current directory by
                    // File.Exists.
                    if (!File.Exists(path))
                    {
                        return null;
                    }
                    Uri result = null;
                    Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out result);
                    return result;
                }
            }
            // The resource name is the third segment from the end, and the segments before it form
            // a prefix. With segments "/", "dir/", "icon.png/", "2/", "1", the prefix is "/dir/"
            // and the resource segment becomes "icon_dark.png/".
            if (scheme == "res")
            {
                int length = this.m_uri.Segments.Length;
                if (length < 3)
                {
                    return null;
                }
                string resourceSegment = this.m_uri.Segments[length - 3];
                if (resourceSegment == null)
                {
                    return null;
                }
                string path = this.m_uri.Segments[0];
                for (int i = 1; i < (length - 3); i++)
                {
                    path = path + this.m_uri.Segments[i];
                }
                // Every segment except the last ends in "/", so that slash is removed before the
                // extension is looked up.
                string fileName = resourceSegment.Remove(resourceSegment.Length - 1);
                string extension = Path.GetExtension(fileName);
                if (!string.IsNullOrEmpty(extension))
                {
                    int index = fileName.LastIndexOf(extension);
                    fileName = fileName.Insert(index, "_" + themeSuffix);
                }
                else
                {
                    fileName = fileName + "_" + themeSuffix;
                }
                string newValue = fileName + "/";
                string originalString = this.m_uri.ToString();
                // The segment is matched together with the path before it, so that only the
                // resource segment is replaced.
                originalString = originalString.Replace(path + resourceSegment, path + newValue);
                path = path + fileName;
                // Existence is checked on the prefix joined with the themed name, for example
                // "/dir/icon_dark.png", and not on the rewritten URI.
                if (!File.Exists(path))
                {
                    return null;
                }
                Uri uri = null;
                Uri.TryCreate(originalString, UriKind.RelativeOrAbsolute, out uri);
                return uri;
            }
            return null;
        }

        /// <summary>
        /// I/O, unsupported-format and format failures yield null. Any other exception propagates
        /// to the caller.
        /// </summary>
        private static ReadOnlyCollection<BitmapFrame> LoadImageFromUri(Uri uri)
        {
            try
            {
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
