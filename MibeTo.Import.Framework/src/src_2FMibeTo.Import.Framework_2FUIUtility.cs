using System;
using System.Windows.Forms;

namespace MibeTo.Import.Framework
{
   /// <summary>
   /// Summary description for UIUtility.
   /// </summary>
   public class UIUtility
   {
      public UIUtility()
      {
      }

      /// <summary>
      /// Hides only direct children; grandchildren keep their own Visible flag.
      /// </summary>
      public static void HideChildControls(Control ctl)
      {
         if (ctl == null)
         {
            throw new ArgumentNullException("ctl");
         }

         for  (int i=0; i<ctl.Controls.Count; i++)
         {
            ctl.Controls[i].Visible = false;
         }
      }

      /// <summary>
      /// DoEvents pumps pending messages so the new cursor is painted before a long-running step
      /// that follows on the UI thread.
      /// </summary>
      public static void SetWaitCursor(bool wait, System.Windows.Forms.Form form)
      {
         if (form == null)
         {
            throw new ArgumentNullException("form");
         }

         if (wait)
         {
            form.Cursor = System.Windows.Forms.Cursors.WaitCursor;
         }
         else
         {
            form.Cursor = System.Windows.Forms.Cursors.Default;
         }

         System.Windows.Forms.Application.DoEvents();
      }

      /// <summary>
      /// Whether the program runs on Mono, which has no OLE DB provider and always reports
      /// Environment.UserInteractive as false.
      /// </summary>
      public static bool IsMono
      {
         get
         {
            return Type.GetType("Mono.Runtime") != null;
         }
      }

      /// <summary>
      /// Whether the source dialogs can be shown. On Mono the session is taken as interactive:
      /// there WinForms itself fails when no display is available.
      /// </summary>
      public static bool UserInteractive
      {
         get
         {
            return System.Environment.UserInteractive || IsMono;
         }
      }

      /// <summary>
      /// Lets long loops keep the window responsive by processing queued messages.
      /// </summary>
      public static void DoEvents()
      {
         System.Windows.Forms.Application.DoEvents();
      }
   }
}
