/*
 * Feeds an existing file to the Android print framework. OnLayout reports one document named by
 * the file path. OnWrite copies the file's bytes unchanged into the descriptor the print system
 * supplies, reporting success or failure through the given callback.
 */
using System;
using Android.Content;
using Android.Graphics.Pdf;
using Android.Runtime;
using Android.OS;
using Android.Print;
using Java.IO;
using Android.Support.Design.Widget;

namespace Dratador.Mobile.Droid.Views
{
	internal class CustomPrintDocumentAdapter : PrintDocumentAdapter
	{
		internal string FileToPrint { get; set; }
		internal CustomPrintDocumentAdapter(string fileDesc)
		{
			FileToPrint = fileDesc;
		}
		public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, PrintDocumentAdapter.LayoutResultCallback callback, Bundle extras)
		{
			if (cancellationSignal.IsCanceled)
			{
				callback.OnLayoutCancelled();
				return;
			}

			PrintDocumentInfo info = new PrintDocumentInfo.Builder(FileToPrint).SetContentType(PrintContentType.Document).Build();
			// Passing true marks the layout as changed, so the framework goes on to request a
			// write.
			callback.OnLayoutFinished(info, true);

		}
		public override void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, PrintDocumentAdapter.WriteResultCallback callback)
		{
			Java.IO.InputStream input = null;
			Java.IO.OutputStream output = null;

			try
			{
				input = new Java.IO.FileInputStream(FileToPrint);
				output = new Java.IO.FileOutputStream(destination.FileDescriptor);
				byte[] buf = new byte[1024];
				int bytesRead;

				// Read returns -1 at end of file, which ends the copy. Data moves in 1 KB chunks,
				// so a 2500-byte file takes three writes: 1024, 1024 and 452 bytes.
				while ((bytesRead = input.Read(buf)) > 0)
				{
					output.Write(buf, 0, bytesRead);
				}

				// All pages are reported as written whatever range was asked for, since the file
				// is passed through whole.
				callback.OnWriteFinished(new PageRange[] { PageRange.AllPages });
			}
			catch (FileNotFoundException ex)
			{
				callback.OnWriteFailed(ex.Message);
			}
			catch (System.Exception ex)
			{
				callback.OnWriteFailed(ex.Message);
			}
			finally
			{
				// A close failure is only logged, because the write result has already been
				// reported by then.
				try
				{
					input?.Close();
					output?.Close();
				}
				catch (IOException e)
				{
					e.PrintStackTrace();
				}
			}
		}
	}
}
