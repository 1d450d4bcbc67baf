/*
 * Sends the API calls of the services above: GetData issues GETs and PostData posts a JSON string.
 * Each call builds a new HttpClient on ModernHttpClient's NativeMessageHandler, disposed after one
 * request. Both add UserAccount.Token as an authtoken header, pass the URL through
 * Constants.ToApiHost and deserialize a success body with Newtonsoft.Json. Exceptions from the
 * request are caught and default(T) is returned: a 401 first clears the token and redirects to
 * login, while other errors show an alert unless the call is a background one. Progress messages
 * are published around the request depending on the background flag and
 * Constants.IsContiniousProcessing.
 */
using ModernHttpClient;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.Services.General
{
    public class RESTService : IRESTService
    {
        private IConnectionService _connectionService;
        private IDialogService _dialogService;


        public RESTService(IConnectionService connectionService, IDialogService dialogService)
        {
            _connectionService = connectionService;
            _dialogService = dialogService;
        }

        /// <summary>
        /// isBackgroundProcess suppresses the start progress message and the error alerts.
        /// isCircularProgress picks the circular bar instead of the linear one for the start
        /// message. Any non-success status other than 401 returns default(T) with no alert; for
        /// example, a 500 gives null for a reference type.
        /// </summary>
        public async Task<T> GetData<T>(string url, bool isBackgroundProcess = false, bool isCircularProgress = false)
        {
            T result = default(T);


            if (UserAccount.Token != null || UserAccount.Token != "")
            {
                using (var httpClient = new HttpClient(new NativeMessageHandler()))
                {
                    try
                    {
                        if (!isBackgroundProcess && !Constants.IsContiniousProcessing)
                        {
                            new PublishMessage().PublishRequestProcessingChangedMessage(true, "", ToastMessageType.Progress, 3000, false, true, isCircularProgress ? ProgressBarType.CircularProgressBar : ProgressBarType.LinearProgressBar);
                        }

                        // Accept is set to application/json alone.
                        httpClient.DefaultRequestHeaders.Accept.Clear();
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        // Every GET carries the authtoken value that UserAccount.Token holds at
                        // the moment of the call.
                        httpClient.DefaultRequestHeaders.Add("authtoken", UserAccount.Token);

                        // ConfigureAwait(false) means the code after this await, including the
                        // alert and redirect calls, may run off the caller's UI context.
                        using (var response = await httpClient.GetAsync(Constants.ToApiHost(url)).ConfigureAwait(false))
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                string Content = await response.Content.ReadAsStringAsync();

                                // When T is string the raw body is returned, which is how
                                // GetAssesmentDetails receives page text. Any other T is parsed as
                                // JSON, and a body of literal null gives default(T).
                                if (typeof(T) == typeof(string))
                                {
                                    result = (T)Convert.ChangeType(Content, typeof(T));
                                }
                                else
                                {
                                    result = JsonConvert.DeserializeObject<T>(Content);
                                }
                            }
                            else if (response.StatusCode.Equals(HttpStatusCode.Unauthorized))
                            {
                                // A 401 empties the token before redirecting, so later requests
                                // send an empty authtoken until a new login stores one.
                                UserAccount.Token=string.Empty;
                                await new Utilities().RedirectToLoginPage();
                            }

                        }
                    }
                    catch (UnauthorizedAccessException uex)
                    {
                        // An UnauthorizedAccessException is handled like a 401, but the token is
                        // set to null instead of empty.
                        UserAccount.Token=null;
                        await new Utilities().RedirectToLoginPage();
                    }
                    catch (HttpRequestException rex)
                    {
                        // A transport failure, raised as HttpRequestException, is reported as no
                        // connection. A background call just gets default(T).
                        if (!isBackgroundProcess)
                            await _dialogService.ShowAlertAsync("No Internet Connection.", "", "OK");
                    }
                    catch (Exception ex)
                    {
                        // Any other exception, including a JSON parse failure, gets the generic
                        // alert unless the call is a background one.
                        if (!isBackgroundProcess)
                        {
                            await _dialogService.ShowAlertAsync("Could not process your request. Please check Internet Connectivity and try again.", "", "OK");
                        }
                    }
                    finally
                    {
                        httpClient?.Dispose();
                        // The end message is published even for background calls, which never
                        // published a start message, and its bar type is always linear.
                        if (!Constants.IsContiniousProcessing)
                        {
                            new PublishMessage().PublishRequestProcessingChangedMessage(false, "", ToastMessageType.Progress, 3000, false, true, ProgressBarType.LinearProgressBar);
                        }
                    }
                }
            }



            return result;
        }

        /// <summary>
        /// Follows the same flow as GetData, sending jsonData as the body. ignoreSettingToken
        /// leaves the authtoken header out entirely. Unlike GetData, a string T still goes through
        /// JSON parsing, so a plain-text reply fails to parse and triggers the generic alert.
        /// </summary>
        public async Task<T> PostData<T>(string url, string jsonData, bool isBackgroundProcess = false, bool isCircularProgress = false, bool ignoreSettingToken = false)
        {
            T result = default(T);
            if (UserAccount.Token != null || UserAccount.Token != "")
            {

                using (var httpClient = new HttpClient(new NativeMessageHandler()))
                {
                    try
                    {
                        if (!isBackgroundProcess && !Constants.IsContiniousProcessing)
                        {
                            new PublishMessage().PublishRequestProcessingChangedMessage(true, "", ToastMessageType.Progress, 3000, false, true, isCircularProgress ? ProgressBarType.CircularProgressBar : ProgressBarType.LinearProgressBar);
                        }

                        httpClient.DefaultRequestHeaders.Accept.Clear();
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        if (!ignoreSettingToken)
                            httpClient.DefaultRequestHeaders.Add("authtoken", UserAccount.Token);


                        // StringContent sets the Content-Type to application/json with UTF-8
                        // encoding, whatever jsonData holds.
                        var content = new StringContent(jsonData, Encoding.UTF8, "application/json");

                        using (var response = await httpClient.PostAsync(Constants.ToApiHost(url), content).ConfigureAwait(false))
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                result = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                            }
                            else if (response.StatusCode.Equals(HttpStatusCode.Unauthorized))
                            {
                                // Handled as in GetData: the token is emptied and the user is sent
                                // to the login page.
                                UserAccount.Token=string.Empty;
                                await new Utilities().RedirectToLoginPage();
                            }

                        }
                    }
                    catch (UnauthorizedAccessException uex)
                    {
                        UserAccount.Token=null;
                        await new Utilities().RedirectToLoginPage();
                    }
                    catch (HttpRequestException rex)
                    {
                        if (!isBackgroundProcess)
                            await _dialogService.ShowAlertAsync("No Internet Connection.", "", "OK");
                    }
                    catch (Exception ex)
                    {
                        if (!isBackgroundProcess)
                        {
                            await _dialogService.ShowAlertAsync("Could not process your request. Please check Internet Connectivity and try again.", "", "OK");
                        }
                    }
                    finally
                    {
                        httpClient?.Dispose();
                        if (!Constants.IsContiniousProcessing)
                        {
                            new PublishMessage().PublishRequestProcessingChangedMessage(false, "", ToastMessageType.Progress, 3000, false, true, ProgressBarType.LinearProgressBar);
                        }

                    }
                }
            }

            return result;
        }
    }
}
