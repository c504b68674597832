/*
 * Reads job names for a group from the default scheduler into a list, then narrows a set of job
 * names to those containing any given device id.
 */
using Fenvevo.Core.Services.Scheduler;
using System;
using System.Collections.Generic;

namespace Fenvevo.Account.Services.AccountInfoPolling
{
    public sealed class SchedulerManagerUtility
    {
        public const string DefaultGroupName = "default";

        public static List<string> GetJobNames(string groupName)
        {
            List<string> jobNames = new List<string>();
            string[] arrJobNames = SchedulerManagerFactory.GetSchedulerManager().GetDefaultScheduler().GetJobNames(groupName);
            // A null array from the scheduler yields an empty list rather than null.
            if (arrJobNames != null)
            {
                jobNames.AddRange(arrJobNames);
            }

            return jobNames;
        }


        public static List<string> GetJobNamesFor(IEnumerable<string> jobNames, IEnumerable<string> deviceIdList)
        {
            List<string> availableJobNames = new List<string>();
            foreach(string name in jobNames)
            {
                foreach(string deviceId in deviceIdList)
                {
                    // Case-sensitive substring match. A name containing two ids is added twice,
                    // and an empty id list gives an empty result.
                    if (name.Contains(deviceId))
                    {
                        availableJobNames.Add(name);
                    }
                }
               
            }

            return availableJobNames;
        }
    }


}
