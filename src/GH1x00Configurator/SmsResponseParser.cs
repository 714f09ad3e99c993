/*
 * Turns tracker SMS replies into typed response objects and then into map pushpins. ParseResponse
 * picks a reply kind from the text's leading prefix and creates a SmsResponse. It runs a fixed set
 * of regex-based getMatching helpers that copy fields into it and OR data-type flags, then shifts
 * its Time by the configured offset and daylight saving. GetAllLocations parses a batch and keeps
 * only replies flagged with Location, grouped by Imei and ordered by message timestamp.
 * PushpinCollectionFromSmsLocationList and PushpinFromSmsLocation turn one such group into
 * pushpins numbered by a static counter shared across calls.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;

using GH1x00Configurator.Common.Config;

namespace GH1x00Configurator
{
    public class SmsResponseParser
    {
		/// <summary>
		/// Each field regex finds its key anywhere in the text, ignoring case, and the helpers
		/// below use only the first occurrence; most captures stop at the next space or non-digit
		/// and may be empty.
		/// </summary>
		private static readonly Regex idRegex =
		            new Regex(@"Id\:(?<id>[^ ]*)",
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
		
		private static readonly Regex imeiRegex =
		            new Regex(@"Imei\:(?<imei>\d*)",
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		/// <summary>
		/// The datetime group is two space-free tokens joined by exactly one space, so
		/// "Time:&lt;date&gt; &lt;time&gt;" yields "&lt;date&gt; &lt;time&gt;"; ParseResponse later
		/// parses this text with Convert.ToDateTime.
		/// </summary>
		private static readonly Regex timeRegex =
		            new Regex(@"Time\:(?<datetime>(?<date>[^ ]*)\ (?<time>[^ ]*))",
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		/// <summary>
		/// Example: "Fix:52.1,-4.3 Sat:7" gives lat "52.1", lon "-4.3", sat "7"; signs and
		/// fractions are optional, and both coordinates can match as empty strings.
		/// </summary>
		private static readonly Regex gpsDataRegex =
		            new Regex(@"Fix\:(?<lat>[-+]?\d*\.?\d*)\,(?<lon>[-+]?\d*\.?\d*)\ Sat\:(?<sat>\d*)",
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
		
		/// <summary>
		/// The cell id is captured as hex text and stored unconverted.
		/// </summary>
		private static readonly Regex cellRegex =
		            new Regex(@"Cell\:(?<cell>[0-9a-fA-F]*)",
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		private static readonly Regex versionRegex =
		            new Regex(@"Version\:(?<version>[^ ]*)",
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
		
		private static readonly Regex batteryLevelRegex =
		            new Regex(@"Bat_Lvl:(?<batlvl>\d*)",			     
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		private static readonly Regex signalLevelRegex =
		            new Regex(@"Sig_Lvl:(?<siglvl>\d*)",			     
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		private static readonly Regex activeProfileRegex =
		            new Regex(@"CF\:(?<profile>\d*)",			     
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		private static readonly Regex operatorRegex =
		            new Regex(@"Op\:(?<operator>\d*)",			     
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		private static readonly Regex geofenceRegex =
		            new Regex(@"Geo\:(?<geofence>[^ ]*)",
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		private static readonly Regex liveRegex =
		            new Regex(@"Live\:(?<live>\d*)",			     
		                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		private const string delim = " ";
		
		/// <summary>
		/// "ALARM OFF!" does not begin with "ALARM!", because a space follows ALARM, so
		/// ParseResponse tests both prefixes.
		/// </summary>
		private const string alarmPrefix = "ALARM!";
		private const string alarmOffPrefix = "ALARM OFF!";
		private const string fixPrefix ="FIX!";
		private const string infoPrefix = "INF!";
		private const string geofencePrefix = "GEO!";
		private const string livePrefix = "Live!";
		private const string crossPrefix = "CROSS!";
		
		/// <summary>
		/// Returns null when the text is null, empty, or starts with none of the handled prefixes;
		/// the prefix tests are case-sensitive and tried in the order FIX, INF, ALARM, GEO, CROSS.
		/// </summary>
		public static ISmsResponse ParseResponse(GH1x00Configurator.GSM.SmsMessage message)
		{
			if (message == null)
				throw new ArgumentNullException("message");
			string messageText = message.MessageText;
			ISmsResponse smsResponse = null;
			
			// A fix reply collects id, Imei, time, position, operator, cell, signal and battery;
			// each helper sets its own flag only when its field is found.
			if (!String.IsNullOrEmpty(messageText) && messageText.StartsWith(fixPrefix))
			{
				// fix received
				smsResponse = new SmsResponse();
				smsResponse.Message = message;
				getMatchingResponse(messageText, ref smsResponse);
				getMatchingTime(messageText, ref smsResponse);
				getMatchingGpsData(messageText, ref smsResponse);
				
				getMatchingOperator(messageText, ref smsResponse);
				getMatchingCell(messageText, ref smsResponse);
				getMatchingSignalLevel(messageText, ref smsResponse);
				getMatchingBattery(messageText, ref smsResponse);
				
				smsResponse.SmsResponseType = SmsResponseType.Fixture;
			}
			else if (!String.IsNullOrEmpty(messageText) && messageText.StartsWith(infoPrefix))
			{
				// info message received
				smsResponse = new SmsResponse();
				smsResponse.Message = message;
				getMatchingResponse(messageText, ref smsResponse);
				getMatchingTime(messageText, ref smsResponse);
				getMatchingGpsData(messageText, ref smsResponse);
				
				getMatchingVersion(messageText, ref smsResponse);
				getMatchingActiveProfile(messageText, ref smsResponse);
				getMatchingLive(messageText, ref smsResponse);
				
				getMatchingOperator(messageText, ref smsResponse);
				getMatchingCell(messageText, ref smsResponse);
				getMatchingSignalLevel(messageText, ref smsResponse);
				getMatchingBattery(messageText, ref smsResponse);
				
				smsResponse.SmsResponseType = SmsResponseType.Information;
			}
			else if (!String.IsNullOrEmpty(messageText) && 
			         (messageText.StartsWith(alarmPrefix) || messageText.StartsWith(alarmOffPrefix)))
			{
				// alarm message received
				smsResponse = new SmsResponse();
				smsResponse.Message = message;
				getMatchingResponse(messageText, ref smsResponse);
				getMatchingTime(messageText, ref smsResponse);
				getMatchingGpsData(messageText, ref smsResponse);
				
				getMatchingOperator(messageText, ref smsResponse);
				getMatchingCell(messageText, ref smsResponse);
				getMatchingSignalLevel(messageText, ref smsResponse);
				getMatchingBattery(messageText, ref smsResponse);
				
				smsResponse.SmsResponseType = SmsResponseType.Alarm;
			}
			else if (!String.IsNullOrEmpty(messageText) && messageText.StartsWith(geofencePrefix))
			{
				// geofence message received
				smsResponse = new SmsResponse();
				smsResponse.Message = message;
				getMatchingResponse(messageText, ref smsResponse);
				getMatchingTime(messageText, ref smsResponse);
				getMatchingGpsData(messageText, ref smsResponse);
				
				getMatchingBattery(messageText, ref smsResponse);
				getMatchingGeofence(messageText, ref smsResponse);
				
				smsResponse.SmsResponseType = SmsResponseType.Geofence;
			}
			else if (!String.IsNullOrEmpty(messageText) && messageText.StartsWith(crossPrefix))
			{
				// cross message received
				smsResponse = new SmsResponse();
				smsResponse.Message = message;
				getMatchingResponse(messageText, ref smsResponse);
				getMatchingTime(messageText, ref smsResponse);
				getMatchingGpsData(messageText, ref smsResponse);
				
				smsResponse.SmsResponseType = SmsResponseType.Cross;
			}
			
			// Time is normalised for every parsed reply, so callers see the adjusted time, never
			// the raw text.
			if (smsResponse != null)
			{
				// Convert.ToDateTime parses with the current culture; a null Time yields
				// DateTime.MinValue.
				DateTime dtBefore = Convert.ToDateTime(smsResponse.Time);
				DateTime dtChanged = DateTime.MinValue;
				// MinValue and MaxValue pass through unchanged, because adding hours to them would
				// leave the DateTime range and throw.
				if (dtBefore == DateTime.MinValue || dtBefore == DateTime.MaxValue)
					dtChanged = dtBefore;
				else {
                    // The daylight-saving delta comes from the current year's rules, not from the
                    // year of dtBefore.
                    double dstDiff = TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year).Delta.TotalHours;
					// Example: a reply time of 10:00, TimeOffset 2, and a local zone in daylight
					// saving with a 1-hour delta gives 10:00 + 2 + 1 = 13:00.
					dtChanged = dtBefore.AddHours(
									CommonConfig.Instance.TimeOffset +
									(TimeZone.CurrentTimeZone.IsDaylightSavingTime(dtBefore) ? dstDiff : 0d)
									);
				}
				// Writing the result back with Convert.ToString uses the current culture, so
				// Time's text format can differ from the device's.
				smsResponse.Time = Convert.ToString(dtChanged);
			}
			return smsResponse;
		}

        /// <summary>
        /// Replies without the Location flag are dropped, so a reply whose position failed to parse
        /// never reaches the map.
        /// </summary>
        public static Dictionary<string, SortedList<DateTime, ISmsResponse>> GetAllLocations(List<GH1x00Configurator.GSM.SmsMessage> messages)
        {
			Dictionary<string, SortedList<DateTime, ISmsResponse>> allLocations = new Dictionary<string, SortedList<DateTime, ISmsResponse>>();
        	foreach(GH1x00Configurator.GSM.SmsMessage message in messages)
        	{
        		if (message != null)
        		{
	        		ISmsResponse smsLocation = ParseResponse(message);
		        	// The bit test keeps replies whose flags include Location alongside any
		        	// others, such as Cell or BatteryLevel.
		        	if (smsLocation != null && (smsLocation.SmsResponseDataType & SmsResponseDataType.Location) == SmsResponseDataType.Location)
		        	{
		        		// A reply without an Imei field has an empty-string Imei, so all such
		        		// replies share one list.
		        		if (!allLocations.ContainsKey(smsLocation.Imei)) 
		        		{
		        			// Capacity is the whole batch size, the most any single device's list
		        			// could hold.
		        			allLocations.Add(smsLocation.Imei, new SortedList<DateTime, ISmsResponse>(messages.Count));
		        		}
		        		SortedList<DateTime, ISmsResponse> location = allLocations[smsLocation.Imei];
			        	// Entries are keyed by the SMS TimeStamp, not the parsed Time; a second
			        	// reply with the same TimeStamp for the same Imei replaces the first.
			        	location[message.TimeStamp] = smsLocation;
		        	}
        		}
        	}
			return allLocations;
        }

		public static GH1x00Configurator.Mapping.PushpinCollection PushpinCollectionFromSmsLocationList(SortedList<DateTime, ISmsResponse> locations)
		{
			GH1x00Configurator.Mapping.PushpinCollection pushpinCollection = new GH1x00Configurator.Mapping.PushpinCollection(locations.Count);
			// SortedList enumerates in key order, so pins are added in timestamp order.
			foreach (ISmsResponse location in locations.Values)
			{
				// Location is checked again because the caller may pass a list not built by
				// GetAllLocations.
				if ((location.SmsResponseDataType & SmsResponseDataType.Location) == SmsResponseDataType.Location) {
					GH1x00Configurator.Mapping.Pushpin pushpin = PushpinFromSmsLocation(location);
					pushpinCollection.Add(pushpin);
				}
			}
			return pushpinCollection;
		}
		
		public static GH1x00Configurator.Mapping.Pushpin PushpinFromSmsLocation(ISmsResponse smsLocation)
		{
			// pushpinId is static and only grows, so ids stay unique across all collections built
			// since start-up.
			GH1x00Configurator.Mapping.Pushpin pushpin = new GH1x00Configurator.Mapping.Pushpin (pushpinId++, smsLocation.ID.ToString(), new GH1x00Configurator.Mapping.Point(smsLocation.Latitude, smsLocation.Longitude));
			// Details is three lines: time, satellite count and cell, each formatted through a
			// resource pattern.
			pushpin.Details = string.Format(CultureInfo.InvariantCulture, "{0}\n{1}\n{2}", new object[]{string.Format(CultureInfo.InvariantCulture, GH1x00Configurator.Properties.Resources.MapPushpinDetailsTimeFormat, smsLocation.Time), string.Format(CultureInfo.InvariantCulture, GH1x00Configurator.Properties.Resources.MapPushpinDetailsSatellitesFormat, smsLocation.Satellites),  string.Format(CultureInfo.InvariantCulture, GH1x00Configurator.Properties.Resources.MapPushpinDetailsCellFormat, smsLocation.Cell)});
			// Alarm replies get a red pin; all other kinds get yellow.
			pushpin.Symbol = smsLocation.SmsResponseType == SmsResponseType.Alarm ? GH1x00Configurator.Mapping.Symbol.Red : GH1x00Configurator.Mapping.Symbol.Yellow;
			
			return pushpin;
		}

        /// <summary>
        /// ID and Imei are always assigned, as an empty string when their key is absent, so later
        /// code can use them as dictionary keys.
        /// </summary>
        private static void getMatchingResponse(string input, ref ISmsResponse smsResponse)
        {
            smsResponse.ID = getMatchingId(input);
            smsResponse.Imei = getMatchingImei(input);
        }
		
		private static string getMatchingId(string input)
		{
            string id = "";
            if (idRegex.IsMatch(input))
            {
                Match m = idRegex.Match(input);
                id = m.Groups["id"].Value;
            }
            return id;
		}
		private static string getMatchingImei(string input)
		{
            string imei = "";
            if (imeiRegex.IsMatch(input))
            {
                Match m = imeiRegex.Match(input);
                imei = m.Groups["imei"].Value;
            }
            return imei;
		}
		
		private static int pushpinId = 0;
		
		/// <summary>
		/// On no match Time is left as it was, and the return value is ignored by ParseResponse.
		/// </summary>
		private static bool getMatchingTime(string input, ref ISmsResponse smsResponse)
		{
            if (timeRegex.IsMatch(input))
            {
                Match m = timeRegex.Match(input);
                smsResponse.Time = m.Groups["datetime"].Value;
                return true;
            }
            return false;
		}

		
		/// <summary>
		/// The Cell flag is set even when "Cell:" is followed by no hex digits, leaving Cell empty.
		/// </summary>
		private static bool getMatchingCell(string input, ref ISmsResponse smsResponse)
		{
		    string hexcell = "";
            if (cellRegex.IsMatch(input))
            {
                Match m = cellRegex.Match(input);
                hexcell = m.Groups["cell"].Value;
                smsResponse.Cell = hexcell;
                smsResponse.SmsResponseDataType |= SmsResponseDataType.Cell;
                return true;
            }
            return false;
		}
		
		/// <summary>
		/// As with cell, a bare "Version:" still sets the flag with an empty Version.
		/// </summary>
		private static bool getMatchingVersion(string input, ref ISmsResponse smsResponse)
		{
            if (versionRegex.IsMatch(input))
            {
                Match m = versionRegex.Match(input);
                smsResponse.Version = m.Groups["version"].Value;
                smsResponse.SmsResponseDataType |= SmsResponseDataType.Version;
                return true;
            }
            return false;	
		}
		
		/// <summary>
		/// The Location flag is set only when the whole "Fix:lat,lon Sat:n" sequence matches, with
		/// exactly one space before Sat, and both coordinates are numbers.
		/// </summary>
		private static bool getMatchingGpsData(string input, ref ISmsResponse smsResponse)
		{
            int sattelites = 0;
            double latitude, longitude;
            if (gpsDataRegex.IsMatch(input))
            {
                Match m = gpsDataRegex.Match(input);
                // The lat and lon groups may match an empty string, for example "Fix:, Sat:5" from a
                // tracker without a GPS fix; such a reply carries no location.
                if (!double.TryParse(m.Groups["lat"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out latitude)
                    || !double.TryParse(m.Groups["lon"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
                {
                    return false;
                }
                smsResponse.Latitude = latitude;
                smsResponse.Longitude = longitude;
                // A missing or oversized satellite count leaves sattelites at 0 without rejecting
                // the position.
                Int32.TryParse(m.Groups["sat"].Value, out sattelites);
                smsResponse.Satellites =  sattelites;
                smsResponse.SmsResponseDataType |= SmsResponseDataType.Location;
                return true;
            }
            return false;
		}

		private static bool getMatchingBattery(string input, ref ISmsResponse smsResponse)
		{
            int batlvl = 0;
            if (batteryLevelRegex.IsMatch(input))
            {
                Match m = batteryLevelRegex.Match(input);
                // When the digits are absent or overflow, TryParse leaves batlvl 0, yet the
                // BatteryLevel flag is still set, so a reported 0 may mean no value.
                Int32.TryParse(m.Groups["batlvl"].Value, out batlvl);
                smsResponse.BatLevel = batlvl;
                smsResponse.SmsResponseDataType |= SmsResponseDataType.BatteryLevel;
                return true;
            }		
            return false;
		}

		private static bool getMatchingSignalLevel(string input, ref ISmsResponse smsResponse)
		{
            int siglvl = 0;
            if (signalLevelRegex.IsMatch(input))
            {
                Match m = signalLevelRegex.Match(input);
                // Same rule as battery: a failed parse stores 0 and still sets the SignalLevel
                // flag.
                Int32.TryParse(m.Groups["siglvl"].Value, out siglvl);
                smsResponse.SignalLevel = siglvl;
                smsResponse.SmsResponseDataType |= SmsResponseDataType.SignalLevel;
                return true;
            }		
            return false;
		}

		private static bool getMatchingActiveProfile(string input, ref ISmsResponse smsResponse)
		{
            int profile = 0;
            if (activeProfileRegex.IsMatch(input))
            {
                Match m = activeProfileRegex.Match(input);
                // Unlike battery and signal, the Profile flag is set only when the digits parse,
                // so a bare "CF:" leaves the response untouched.
                if (Int32.TryParse(m.Groups["profile"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out profile))
            	{
	                smsResponse.ActiveProfile = profile;
	                smsResponse.SmsResponseDataType |= SmsResponseDataType.Profile;
	                return true;
            	}
            }		
            return false;
		}

		private static bool getMatchingOperator(string input, ref ISmsResponse smsResponse)
		{
            int opr = 0;
            if (operatorRegex.IsMatch(input))
            {
                Match m = operatorRegex.Match(input);
                // The Operator flag is set whether or not the parse succeeds, storing 0 on
                // failure.
                Int32.TryParse(m.Groups["operator"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out opr);
                smsResponse.Operator = opr;
                smsResponse.SmsResponseDataType |= SmsResponseDataType.Operator;
                return true;
            }		
            return false;
		}

		private static bool getMatchingGeofence(string input, ref ISmsResponse smsResponse)
		{
            if (geofenceRegex.IsMatch(input))
            {
                Match m = geofenceRegex.Match(input);
                // The geofence value is kept as raw text up to the next space.
                smsResponse.Geofence = m.Groups["geofence"].Value;
                smsResponse.SmsResponseDataType |= SmsResponseDataType.Geofence;
                return true;
            }
            return false;
		}

		private static bool getMatchingLive(string input, ref ISmsResponse smsResponse)
		{
            int live = 0;
            if (liveRegex.IsMatch(input))
            {
                Match m = liveRegex.Match(input);
                // Like the active profile, Live and its flag are set only when the digits parse as
                // an Int32.
                if (Int32.TryParse(m.Groups["live"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out live))
            	{
	                smsResponse.Live = live;
	                smsResponse.SmsResponseDataType |= SmsResponseDataType.Live;
	                return true;
            	}
            }		
            return false;
		}


    } // SmsResponseParser
}
