using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.Security;
using Xunit;

namespace GET.Tests.BusinessLayer
{
    public class CommunicationXmlTests
    {
        /// <summary>Writes the record as the server does, inside an element followed by a sibling, reads it back and
        /// checks that the reader stands on that sibling.</summary>
        static T ReadBack<T>(T sent) where T : IXmlSerializable, new()
        {
            var sw = new StringWriter();
            using (var w = XmlWriter.Create(sw))
            {
                w.WriteStartElement("Case");
                w.WriteStartElement("Record");
                sent.WriteXml(w);
                w.WriteEndElement();
                w.WriteElementString("Next", "");
                w.WriteEndElement();
            }
            var back = new T();
            using (var r = XmlReader.Create(new StringReader(sw.ToString())))
            {
                r.MoveToContent();
                r.ReadStartElement("Case");
                back.ReadXml(r);
                Assert.Equal("Next", r.Name);
            }
            return back;
        }

        [Fact]
        public void ACaseCommentKeepsItsDate()
        {
            var date = new DateTimeOffset(2024, 3, 5, 10, 30, 0, TimeSpan.Zero);
            var back = ReadBack(new CmCaseComment { CaseId = 1, CommentTitle = "Seen on site", CommentDate = date, UserCommentInfo = new CmUserInfo { ID = 3 } });

            Assert.Equal(date, back.CommentDate);
            Assert.Equal(3, back.UserCommentInfo.ID);
        }

        [Fact]
        public void AnAdministratorProfileKeepsItsAdministrationRights()
        {
            var profile = new UserProfile(UserProfileTypeEnum.EndUser | UserProfileTypeEnum.CustomerAdmin, null);
            profile.CustomerAdminFunctionRights.SetRight(CAFunctionsEnum.CreateUser, true);
            var sw = new StringWriter();
            using (var w = XmlWriter.Create(sw))
                new UserDescriptor(profile, DataAccessLevel.FullAccess).WriteXml(w);
            var back = new UserDescriptor();
            using (var r = XmlReader.Create(new StringReader(sw.ToString())))
                back.ReadXml(r);

            // Read through a copy, which takes the rights of each type the profile has.
            Assert.True(new UserProfile(back.Profile).CustomerAdminFunctionRights[CAFunctionsEnum.CreateUser]);
        }
    }
}
