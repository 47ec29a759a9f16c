using System;
using System.IO;
using System.Runtime.Remoting;
using MELDADEX.RMS.AddIn;
using Xunit;

namespace MELDADEX.RMS.Tests
{
    /// <summary>
    /// AddInFactory's rules, with the stand-in manager's build output as the install folder
    /// </summary>
    public class AddInFactoryTests
    {
        #region Attributes

        /// <summary>
        /// folder of RRRMSAddIn.dll, where the factory looks for its config
        /// </summary>
        private static readonly string m_dir = Path.GetDirectoryName(typeof(AddInFactory).Assembly.Location);
        /// <summary>
        /// the stand-in manager's build output folder, beside the tests' own
        /// </summary>
        private static readonly string m_stub = AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine("stubs", "RRRMSManager", "bin"));

        #endregion

        #region Methods

        /// <summary>
        /// write RRRMSAddIn.config beside RRRMSAddIn.dll, run the action and remove it
        /// </summary>
        private static void WithConfig(string xml, Action action)
        {
            string strConfig = Path.Combine(m_dir, "RRRMSAddIn.config");
            File.WriteAllText(strConfig, xml);
            try
            {
                action();
            }
            finally
            {
                File.Delete(strConfig);
                AddInFactory.Unload();
            }
        }

        /// <summary>
        /// a call on a manager whose domain is unloaded fails: AppDomainUnloadedException, or
        /// RemotingException under Mono
        /// </summary>
        private static void AssertUnloaded(IRmsAddIn oAddIn)
        {
            Exception oEx = Record.Exception(() => oAddIn.Status);
            Assert.True(oEx is AppDomainUnloadedException || oEx is RemotingException, "" + oEx);
        }

        /// <summary>
        /// AppPath gives the first path element of the config beside the library, or null
        /// </summary>
        [Fact]
        public void AppPathReadsFirstPathElement()
        {
            WithConfig("<config><path>/opt/rms</path><path>/other</path></config>", () => Assert.Equal("/opt/rms", AddInFactory.AppPath));
            WithConfig("<config><folder>/opt/rms</folder></config>", () => Assert.Null(AddInFactory.AppPath));
        }

        /// <summary>
        /// Create on a folder without RRRMSManager.dll returns null
        /// </summary>
        [Fact]
        public void CreateWithoutManagerReturnsNull()
        {
            Assert.Null(AddInFactory.Create(Path.GetTempPath()));
            Assert.Null(AddInFactory.AddIn);
        }

        /// <summary>
        /// Create loads the manager in another domain and calls go through
        /// </summary>
        [Fact]
        public void CreateLoadsManagerInOtherDomain()
        {
            IRmsAddIn oAddIn = AddInFactory.Create(m_stub) as IRmsAddIn;
            try
            {
                Assert.NotNull(oAddIn);
                Assert.True(RemotingServices.IsTransparentProxy(oAddIn));
                Assert.Same(AddInFactory.AddIn, oAddIn);
                Assert.True(oAddIn.Build("Server=localhost", AddInFactory.HOST_POS2));
                Assert.Equal(1, oAddIn.Status);
            }
            finally
            {
                AddInFactory.Unload();
            }
        }

        /// <summary>
        /// Unload and a second Create release the manager and its domain
        /// </summary>
        [Fact]
        public void UnloadReleasesManagerAndDomain()
        {
            IRmsAddIn oFirst = (IRmsAddIn)AddInFactory.Create(m_stub);
            IRmsAddIn oSecond = (IRmsAddIn)AddInFactory.Create(m_stub);
            AssertUnloaded(oFirst);
            Assert.Equal(0, oSecond.Status);

            AddInFactory.Unload();
            Assert.Null(AddInFactory.AddIn);
            AssertUnloaded(oSecond);
            AddInFactory.Unload();
        }

        /// <summary>
        /// Create(null) finds the install folder through the config
        /// </summary>
        [Fact]
        public void CreateFindsFolderThroughConfig()
        {
            WithConfig("<config><path>" + m_stub + "</path></config>", () => Assert.NotNull(AddInFactory.Create(null) as IRmsAddIn));
        }

        /// <summary>
        /// Create on a manager that is not an assembly throws and leaves no add-in
        /// </summary>
        [Fact]
        public void CreateOnBrokenManagerThrowsAndUnloads()
        {
            string strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(strDir);
            File.WriteAllText(Path.Combine(strDir, "RRRMSManager.dll"), "not an assembly");
            try
            {
                Assert.ThrowsAny<Exception>(() => AddInFactory.Create(strDir));
                Assert.Null(AddInFactory.AddIn);
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }

        #endregion
    }
}
