using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using System;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Interfaces;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.BaseEntities
{
    /// <summary>
    /// The base CaseComment entity, inherit this for implementation specific comments 
    /// CaseComment(comment) is used to hold user comments specific to a case.
    /// </summary>
    [Serializable]
    public class CaseCommentBase : IComment
    {
        public CaseCommentBase()
        {

        }
    }
}
