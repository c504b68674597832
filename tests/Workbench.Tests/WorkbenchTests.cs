/*
 * Checks the workbench's add-in loading and resource strings, and the scheduler utility's lookup
 * of job names by group and by device. The add-in test needs the add-ins built beside the test
 * binaries. The scheduler test uses the shared default scheduler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Fenvevo.Account.Services.AccountInfoPolling;
using Fenvevo.Core.Services.Scheduler;
using Fenvevo.Core.Workbench;
using ICSharpCode.Core;
using Xunit;

namespace Workbench.Tests
{
	public class WorkbenchTests
	{
		[Fact]
		public void LoadsTheAddInFilesAndStartsTheirActivators()
		{
			// The build puts the add-ins and their .addin files beside the workbench.
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			// Disposing the form ends the test's use of the workbench.
			using (WorkbenchForm form = new WorkbenchForm())
			{
				form.LoadAddIns(bin);
				Assert.Contains(AddInTree.AddIns, a => a.FileName.EndsWith("KMACImport.addin"));
				// The KMACImport activator registered its strings with the resource service.
				Assert.Equal("Accounting device import", ResourceService.GetString("kmacimport_addin_name"));
				// A missing key comes back as the key itself rather than null or an exception.
				Assert.Equal("no_such_key", ResourceService.GetString("no_such_key"));
			}
		}

		[Fact]
		public void SchedulerUtilityListsTheJobsOfAGroupAndThoseOfTheDevices()
		{
			Scheduler scheduler = SchedulerManagerFactory.GetSchedulerManager().GetDefaultScheduler();
			// A group with no jobs gives an empty list, not null.
			Assert.Empty(SchedulerManagerUtility.GetJobNames("empty_group"));
			scheduler.AddJob("AccountPolling_dev1", SchedulerManagerUtility.DefaultGroupName);
			scheduler.AddJob("AccountPolling_dev2", SchedulerManagerUtility.DefaultGroupName);
			scheduler.AddJob("Other_dev1", "other");

			List<string> names = SchedulerManagerUtility.GetJobNames(SchedulerManagerUtility.DefaultGroupName);
			// Only the default group's jobs are listed, in the order they were added; Other_dev1
			// in "other" is left out.
			Assert.Equal(new[] { "AccountPolling_dev1", "AccountPolling_dev2" }, names);
			// Keeps only the jobs of the given devices: dev2 matches one job, and dev3 has none,
			// so it adds nothing.
			Assert.Equal(new[] { "AccountPolling_dev2" }, SchedulerManagerUtility.GetJobNamesFor(names, new[] { "dev2", "dev3" }));
		}
	}
}
