/*
 * Stores external attachment records in a local SQLite table through the inherited
 * repositoryConnection and uploads pending ones through IExternalAttachmentService. A row counts
 * as pending while UploadedToServer is null or false. SyncPendingExternalAttachmentAsync holds a
 * static semaphore and checks the network. It can first call UpdateUnSyncedFiles to flag rows as
 * pending again for the file names the service returns. It then posts each pending row, with its
 * photos read from disk as base64. On status 200 it marks the row as uploaded and stores the Id
 * the server returned.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Contracts.Services;
using System.Linq;
using Dratador.Mobile.Core.Model;
using System.Threading.Tasks;
using System.IO;

namespace Dratador.Mobile.Core.Repositories
{
	public class ExternalAttachmentRepository : BaseRepository, IExternalAttachmentRepository
	{
		/// <summary>
		/// Used both to check stored file names against the server and to post each attachment
		/// payload.
		/// </summary>
		IExternalAttachmentService _ExternalAttachmentService;
		#region Constructor

		public ExternalAttachmentRepository(IExternalAttachmentService externalAttachmentService)
		{
			_ExternalAttachmentService = externalAttachmentService;
			// Blocks the constructor until the table exists, so queries made right after
			// construction find it.
			repositoryConnection.CreateTableAsync<ExternalAttachmentDB>().GetAwaiter().GetResult();
		}

		#endregion Constructor

		#region CRUD

		public async Task<List<ExternalAttachmentDB>> GetAllExternalAttachmentAsync()
		{
			return await repositoryConnection.Table<ExternalAttachmentDB>().ToListAsync();
		}
		public async Task<List<ExternalAttachmentDB>> GetUnSynchedExternalAttachmentsAsync()
		{
			// Null is treated the same as false, so rows saved without ever setting the flag are
			// picked up as pending.
			return await repositoryConnection.Table<ExternalAttachmentDB>().Where(d => d.UploadedToServer == null || d.UploadedToServer == false).ToListAsync();
		}
		public async Task<List<ExternalAttachmentDB>> GetAppointmentExternalAttachmentAsync(int? AppointmentId, string AttachmentName, string PhotoNameList)
		{
			// Only AppointmentId takes part in the query, matched against the record's Id column;
			// the name arguments do not filter anything.
			return await repositoryConnection.Table<ExternalAttachmentDB>().Where(d => d.Id == AppointmentId).ToListAsync().ConfigureAwait(false);
		}
		public async Task<ExternalAttachmentDB> GetExternalAttachmentByIdAsync(int Id)
		{
			ExternalAttachmentDB externalAttachmentDB = null;
			try
			{
				// Returns null both when no row matches and when the query throws, so callers
				// cannot tell the two apart.
				externalAttachmentDB = await repositoryConnection.Table<ExternalAttachmentDB>().Where(d => d.Id == Id).FirstOrDefaultAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				var message = ex.Message;
				return null;
			}
			return externalAttachmentDB;
		}

		public async Task<ExternalAttachmentDB> GetExternalAttachmentAsync(int? AppointmentId, string AttachmentName, string PhotoNameList)
		{
			ExternalAttachmentDB externalAttachmentDB = null;
			try
			{
				// Matches only on the exact PhotoNameList string and returns the first such row.
				externalAttachmentDB = await repositoryConnection.Table<ExternalAttachmentDB>().Where(d => d.PhotoNameList == PhotoNameList).FirstOrDefaultAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				var message = ex.Message;
				return null;
			}
			return externalAttachmentDB;
		}

		public async Task<bool> SaveExternalAttachmentAsync(ExternalAttachmentDB ExternalAttachment)
		{
			try
			{
				if (ExternalAttachment == null)
				{
					throw new Exception("Invalid Attachment.");
				}

				// InsertAsync reports rows written, so true means exactly one row went in; a null
				// argument is thrown, caught, reported through PostException, and gives false.
				if (await repositoryConnection.InsertAsync(ExternalAttachment).ConfigureAwait(false) == 1)
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				var message = ex.Message;
				PostException(ex);
				return false;
			}
			return false;
		}

		public async Task<bool> UpdateExternalAttachmentAsync(ExternalAttachmentDB ExternalAttachment)
		{
			try
			{
				if (ExternalAttachment == null)
				{
					throw new Exception("Invalid ExternalAttachment.");
				}
				// Same one-row rule as saving, but failures return false without being reported.
				if (await repositoryConnection.UpdateAsync(ExternalAttachment).ConfigureAwait(false) == 1)
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				var message = ex.Message;
				return false;
			}
			return false;
		}

		/// <summary>
		/// Sends every stored non-empty file name to the service in batches of 100. Each name the
		/// response lists is flagged as not uploaded, so the pending query selects it again.
		/// </summary>
		private async Task UpdateUnSyncedFiles()
		{
			var UnSyncedFilesDBList = await GetAllExternalAttachmentAsync();
			if (UnSyncedFilesDBList != null)
			{
				var fileNames = UnSyncedFilesDBList.Where((arg) => !string.IsNullOrEmpty(arg.FileName)).Select((f) => f.FileName).ToList();
				if (fileNames != null && fileNames.Count > 0)
				{
					var batchCount = 100;
					// Rounds up so a partial batch still gets a pass, e.g. 250 names gives 2.5,
					// then 3 batches covering 0–99, 100–199 and 200–249.
					var loopCount = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(fileNames.Count) / batchCount));
					loopCount = loopCount == 0 ? fileNames.Count > 0 ? 1 : loopCount : loopCount;

					int lc = 0;
					while (lc < loopCount)
					{

						var filestoValidate = fileNames.Skip(lc * batchCount).Take(batchCount).ToList();
						var response = await _ExternalAttachmentService.ValidateExternalAttachmentFileUploadToServer(filestoValidate);
						if (response != null)
						{
							//update filename not uploaded to server
							foreach (string file in response.Filenames)
							{
								// Only the first row with that file name is reset; other rows
								// sharing the name keep their flag.
								var FileToBeUpdated = await repositoryConnection.Table<ExternalAttachmentDB>().Where(d => d.FileName == file).FirstOrDefaultAsync();
								if (FileToBeUpdated != null)
								{
									FileToBeUpdated.UploadedToServer = false;
									await repositoryConnection.UpdateAsync(FileToBeUpdated);
								}
							}
						}
						lc++;
					}
				}
			}
		}

		/// <summary>
		/// Static, so it is shared by every instance and lets only one sync run at a time; a second
		/// caller waits rather than posting the same pending rows twice.
		/// </summary>
		private static SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
		/// <summary>
		/// Returns the service response for the last row posted, or null when offline, when nothing
		/// is pending, or when an exception happens before any post.
		/// </summary>
		public async Task<ExternalAttachment> SyncPendingExternalAttachmentAsync(bool SyncAllFiles = false, int? AppointmentId = null)
		{

			ExternalAttachment externalAttachment = null;
			await semaphoreSlim.WaitAsync();

			try
			{
				if (await Utilities.IsNetworkConnected())
				{
					if (SyncAllFiles)
						await UpdateUnSyncedFiles();

					// A null AppointmentId selects every pending row; otherwise only pending rows
					// whose Id equals it.
					var synclist = await repositoryConnection.Table<ExternalAttachmentDB>().Where(d => (AppointmentId == null || d.Id == AppointmentId) && (d.UploadedToServer == null || d.UploadedToServer == false)).ToListAsync();
					var retryCounter = 0;
					if (synclist != null)
					{
						foreach (ExternalAttachmentDB externalAttachmentDB in synclist)
						{
							// Rows with neither a file name nor a photo list are skipped and stay
							// pending.
							if (!string.IsNullOrEmpty(externalAttachmentDB.FileName) || !string.IsNullOrEmpty(externalAttachmentDB.PhotoNameList))
							{

								//read Voice Dictation
								String audioStringPath = null;

								if (!string.IsNullOrEmpty(externalAttachmentDB.FileName))
								{
									audioStringPath = System.IO.Path.Combine(Constants.DictationAudioFilePath, externalAttachmentDB.FileName);

									if (File.Exists(audioStringPath))
									{
										var bytes = File.ReadAllBytes(audioStringPath);
										var doctorsDictationContentAsBase64 = Convert.ToBase64String(bytes);
									}
								}
								// read other photo Attachment
								ExternalAttachment externalAttachment1 = null;

								try
								{
									List<Attachment> AttachmentList = null;
									if (!string.IsNullOrEmpty(externalAttachmentDB.PhotoNameList))
									{
										AttachmentList = new List<Attachment>();
										// Each comma-separated name is read from
										// ExternalDictationImageFilePath. A missing file still
										// adds an Attachment with null Content, so "a.jpg,b.jpg"
										// always gives two entries.
										String[] AttachmentNames = externalAttachmentDB.PhotoNameList.Split(',');

										foreach (string filename in AttachmentNames)
										{
											var filePath = System.IO.Path.Combine(Constants.ExternalDictationImageFilePath, filename);
											string documentsContentAsBase64 = null;

											if (File.Exists(filePath))
											{
												documentsContentAsBase64 = Convert.ToBase64String(File.ReadAllBytes(filePath));
											}
											AttachmentList.Add(new Attachment { Name = filename, Content = documentsContentAsBase64 });
										}
									}

									externalAttachment1 = new ExternalAttachment
									{
										StatusId = externalAttachmentDB.StatusId,
										MemberId = externalAttachmentDB.MemberId,
										PatientFirstName = externalAttachmentDB.PatientFirstName,
										PatientLastName = externalAttachmentDB.PatientLastName,
										DOB = externalAttachmentDB.PatientDOB,
										DOS = externalAttachmentDB.DOS,
										PracticeId = externalAttachmentDB.PracticeId,
										LocationId = externalAttachmentDB.LocationId,
										AppointmentTypeId = externalAttachmentDB.AppointmentTypeId,
										Attachments = AttachmentList
									};
								}
								catch
								{
									// If building the full payload throws, a minimal payload
									// carrying only status, Id and member is posted instead.
									externalAttachment1 = new ExternalAttachment
									{
										StatusId = externalAttachmentDB.StatusId,
										Id = externalAttachmentDB.Id,
										MemberId = externalAttachmentDB.MemberId,
									};
								}

								externalAttachment = await _ExternalAttachmentService.PostExternalAttachment(externalAttachment1);

								// Any exception from the post or from reading its response reaches
								// the outer catch, which ends the loop; the remaining rows stay
								// pending for the next run.
								var statusCode = externalAttachment.Header.StatusCode;
								if (statusCode.Equals(200))
								{
									// Only a 200 marks the row as uploaded; any other code leaves
									// it pending for a later sync.
									externalAttachmentDB.UploadedToServer = true;
									externalAttachmentDB.Id = (int)externalAttachment.Id.Value;
									//Update Sync Status
									var upadtedR = await repositoryConnection.UpdateAsync(externalAttachmentDB).ConfigureAwait(false);
									if (upadtedR == 1)
									{
										retryCounter = retryCounter + 1;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				PostException(exception);
			}
			finally
			{
				// Released in finally so that an exception does not leave every later sync
				// waiting.
				semaphoreSlim.Release();
			}
			return externalAttachment;
		}

		#endregion CRUD
	}
}
