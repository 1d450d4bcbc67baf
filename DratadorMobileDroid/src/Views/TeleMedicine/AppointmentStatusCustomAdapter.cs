/*
 * Supplies one Button per virtual-visit status, styled transparent or bold on a filled background
 * according to that status's IsSelected flag. Clicking a button looks up the status with the same
 * name in the tele-medicine fragment's ViewModel.VirtualVisitStatusesList, flips its IsSelected
 * flag, restyles the button and rewrites the dialog fragment's count label. The adapter's own list
 * drives what is drawn, while selection is read from and written to the view model list, so the
 * two lists must hold statuses with matching names. All styling and click work is posted through
 * the tele-medicine fragment's Activity, so that fragment must be attached.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    public class AppointmentStatusCustomAdapter:BaseAdapter
    {
        readonly LayoutInflater inflater;
        Context _context;
        List<Status> _virtualvisitStatusList;
        TeleMedicineFragment _teleMedicineFragment;
        public Button _virtualstatusOKButtonView;
        TelemedicineAppointmentStatusDailogFragment _telemedicineAppointmentStatusDailogFragment;

        public AppointmentStatusCustomAdapter(Context context, List<Status> virtualvisitStatusList, TelemedicineAppointmentStatusDailogFragment telemedicineAppointmentStatusDailogFragment, TeleMedicineFragment teleMedicineFragment)
        {
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            this._context = context;
            this._virtualvisitStatusList = virtualvisitStatusList;
            _teleMedicineFragment = teleMedicineFragment;
            _telemedicineAppointmentStatusDailogFragment = telemedicineAppointmentStatusDailogFragment;
        }
        /// <summary>
        /// A null list yields 0, so the host list shows no rows instead of failing.
        /// </summary>
        public override int Count
        {
            get
            {
                if (this._virtualvisitStatusList != null)
                    return Convert.ToInt32(_virtualvisitStatusList.Count());
                else
                    return 0;
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Returns the position itself, converted to a Java object, not the Status; code needing
        /// the status reads _virtualvisitStatusList by index.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            return position;
        }

        /// <summary>
        /// A new Button is built on every call and convertView is never reused; convertView is
        /// returned only when building the button throws. RunOnUiThread runs the styling at once
        /// when already on the UI thread, otherwise it is queued and the button may be returned
        /// before it is styled.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Button AppointmentStatusBtn = null;
            try
            {
                AppointmentStatusBtn = new Button(_context);
                _teleMedicineFragment.Activity.RunOnUiThread(() =>
                {
                    AppointmentStatusBtn.Background.SetAlpha(0);
                    AppointmentStatusBtn.SetBackgroundResource(Resource.Drawable.buttontransparentbackground);
                    AppointmentStatusBtn.SetPadding(4, 4, 4, 4);
                    AppointmentStatusBtn.SetAllCaps(false);
                    AppointmentStatusBtn.TextSize = 14;
                    AppointmentStatusBtn.SetTextColor(Color.ParseColor("#5C88D9"));
                    var statusList = _virtualvisitStatusList[position];
                    // Counts upcoming schedule entries whose VirtualVisitStatus equals this
                    // status's name; for example, three schedules marked "Waiting" give 3 for the
                    // "Waiting" button. It stays 0 when there is no upcoming list or it is empty.
                    int virtualvisitstatusCount = 0;
                    if (_teleMedicineFragment.ViewModel.TelemedicineUpcomingAppointmentList != null && _teleMedicineFragment.ViewModel.TelemedicineUpcomingAppointmentList.ScheduleList.Count > 0)
                    {
                        virtualvisitstatusCount = (_teleMedicineFragment.ViewModel.TelemedicineUpcomingAppointmentList.ScheduleList.Where(b => b.VirtualVisitStatus.Equals(statusList.Name)).Count());
                    }

                    if (statusList.IsSelected)
                    {
                        AppointmentStatusBtn.SetBackgroundResource(Resource.Drawable.buttonbackground);
                        AppointmentStatusBtn.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                    }
                    AppointmentStatusBtn.Text = this._virtualvisitStatusList[position].Name.ToString();
                    AppointmentStatusBtn.TextAlignment = TextAlignment.Center;
                    AppointmentStatusBtn.Click -= delegate (object sender, EventArgs evg) { AppointmentStatusBtn_Click(sender, evg, AppointmentStatusBtn.Text, virtualvisitstatusCount, _virtualvisitStatusList[position]); };
                    // The handler captures the button text, the schedule count and the Status at
                    // this position when the row is built.
                    AppointmentStatusBtn.Click += delegate (object sender, EventArgs evg) { AppointmentStatusBtn_Click(sender, evg, AppointmentStatusBtn.Text, virtualvisitstatusCount, _virtualvisitStatusList[position]); };

                });
                return AppointmentStatusBtn;
            }
            catch (Exception Ex)
            {
                _teleMedicineFragment.ViewModel.PostException(Ex);
            }
            return convertView;

        }

        /// <summary>
        /// statusName is matched against the view model list, not the adapter's list, so a
        /// selection change is visible to anything reading VirtualVisitStatusesList.
        /// </summary>
        private void AppointmentStatusBtn_Click(object sender, EventArgs evg, string statusName, int virtualvisitstatusCount, Status status)
        {
            _teleMedicineFragment.Activity.RunOnUiThread(() =>
            {
                Button b = sender as Button;
                var matchingStatus = _teleMedicineFragment.ViewModel.VirtualVisitStatusesList.Where(d => d.Name.Equals(statusName)).FirstOrDefault();
                // When no status has this name, the button is left unchanged, but the count label
                // below is still refreshed.
                if (matchingStatus != null)
                {
                    if (matchingStatus.IsSelected == false)
                    {
                        matchingStatus.IsSelected = true;
                        b.SetBackgroundResource(Resource.Drawable.buttonbackground);
                        b.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                    }
                    else
                    {
                        matchingStatus.IsSelected = false;
                        b.SetBackgroundResource(Resource.Drawable.buttontransparentbackground);
                        b.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                    }
                }
                // The label counts every selected status in the view model list, not only this
                // adapter's rows; two selected gives "2 Selected Status", none gives the text with
                // no number.
                List<Status> selectedStatuses = _teleMedicineFragment.ViewModel.VirtualVisitStatusesList.Where(v => v.IsSelected.Equals(true)).ToList();
                if (selectedStatuses != null && selectedStatuses.Count > 0)
                {
                    _telemedicineAppointmentStatusDailogFragment.AppointmentStatusCountLabel.Text = selectedStatuses.Count().ToString() + " Selected Status"; ;
                }
                else
                {
                    _telemedicineAppointmentStatusDailogFragment.AppointmentStatusCountLabel.Text = " Selected Status";
                }
            });
        }

    }
}
