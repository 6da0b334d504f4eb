/*
 * Returns a BitmapImage for an AssayTaskType, built from a relative pack URI named after the enum
 * value on first request. The image is then cached in a static dictionary for later calls.
 */
using PellaRa.BridaRa.Models;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;

namespace PellaRa.BridaRa.View.Commons.Util
{
    public static class TaskHelper
    {
		private static Dictionary<AssayTaskType, BitmapImage> _cachedImages = new Dictionary<AssayTaskType, BitmapImage>();
		private const string _image_uri_format = "/PellaRa.BridaRa.View;component/Image/TaskType/{0}.png";

		public static BitmapImage GetImage(AssayTaskType taskType){
			if (!_cachedImages.ContainsKey(taskType)) {
				string uriPath = string.Format(_image_uri_format, taskType);
				_cachedImages.Add (taskType, new BitmapImage(new Uri(uriPath, UriKind.Relative)));
			}

			return _cachedImages [taskType];
		}
	}
}
