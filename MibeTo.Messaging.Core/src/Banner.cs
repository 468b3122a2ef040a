/*
 * Holds one banner: its Uid and Title from the parsed list and an image set later; IsLoaded
 * becomes true only when SetImage runs.
 */
using System.Drawing;

namespace MibeTo.Messaging.Core
{
	public class Banner
	{
		private string m_uid = string.Empty;
		private string m_title = string.Empty;
		private string m_resourceUrl = string.Empty;

		private Image m_image = null;
		private bool m_isLoaded = false;

		/// <summary>
		/// Uid is fixed here; BannerCollection uses it as the identity key.
		/// </summary>
		internal Banner(string uid)
		{
			m_uid = uid;
		}

		public string Uid
		{
			get
			{
				return m_uid;
			}
		}

		public string Title
		{
			get
			{
				return m_title;
			}
		}

		public Image Image
		{
			get
			{
				return m_image;
			}
		}

		public bool IsLoaded
		{
			get
			{
				return m_isLoaded;
			}
		}

		internal void SetImage(Image image)
		{
			m_image = image;
			m_isLoaded = true;
		}

		internal void SetTitle(string title)
		{
			m_title = title;
		} 
	}
}
