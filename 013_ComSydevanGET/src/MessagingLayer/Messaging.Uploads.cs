/*
 * Static wrappers that forward case statistics, dashboard report, aggregate, XSD map and file
 * upload requests to web service proxies and turn each DataResponse into a return value plus a
 * MessagingError out parameter. Every method requires a connected user and throws
 * AuthenticationException otherwise. That check sits outside the try block, so it reaches the
 * caller instead of becoming an error code. Optional service methods are first probed through
 * authdisc.FunctionOrTypeExists, and a missing one yields ResponseStatus.WSVersion with a null
 * result. Exceptions from the proxy calls are caught and reported as ResponseStatus.WSE with a
 * null result.
 */
using System;
using System.Collections.Generic;
using System.Security.Authentication;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Stats = Com.Sydevan.GET.BusinessLayer.CaseManagement.CaseEntityStat;

namespace Com.Sydevan.GET.MessagingLayer {
    public partial class Messaging {
        /// <summary>
        /// Builds a status-to-count map from a flat integer array in which each even index holds a
        /// CaseStatus code and the following odd index holds its count.
        /// </summary>
        public static Dictionary<CaseStatus, int> GetCaseStatuses(out MessagingError err) {
            if(!UserConnected) throw new AuthenticationException();
            var rs = new Dictionary<CaseStatus, int>();
            try {
                var res = _authProxy.GetCaseStatuses(ClientChunk);
                // err is taken from the service status before parsing, and the array is parsed
                // whatever that status is, so a non-success response that still carries content
                // yields a filled dictionary.
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                TraceLog.Append(Severity.Debug, "GetCaseStatuses() took {0:##0.000}s.", res.Duration.TotalSeconds);

                // The array must hold at least one full pair and have an even length. For example,
                // [1, 5, 3, 2] gives {(CaseStatus)1: 5, (CaseStatus)3: 2}, while a length of 3
                // gives an empty map.
                if (res.Content != null && res.Content.Array.Length > 1 && (res.Content.Array.Length%2) == 0) {
                    for (var i = 1; i < res.Content.Array.Length; i += 2)
                        rs.Add((CaseStatus) res.Content.Array[i - 1], res.Content.Array[i]);
                }
                // Null content or an array of the wrong shape returns an empty dictionary, not
                // null; only the catch path returns null.
                return rs;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                // After an exception, any err already set from the response is replaced, so the
                // caller sees WSE and the exception message.
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }
        [Obsolete("Seems to be dead code ...")]
        public static IDictionary<string, int> GetCaseEntities(out MessagingError err) {
            if(!UserConnected) throw new AuthenticationException();
            try {
                var res = _authProxy.GetCaseEntities(ClientChunk);
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                TraceLog.Append(Severity.Debug, "GetCaseEntities() took {0:##0.000}s.", res.Duration.TotalSeconds);
                // The dictionary is returned only on Success with content; in every other case
                // null is returned and err carries the service status.
                return res != null && res.Status == ResponseStatus.Success && res.HasContent ? res.Content.Dictionary : null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        public static Stats[] GetEntityAvg(out MessagingError err) {
            if(!UserConnected) throw new AuthenticationException();
            try {
                var res = _authProxy.GetEntityAvg(ClientChunk);
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                // The trace text names GetCaseByID although the call made is GetEntityAvg, so
                // search logs by that text.
                TraceLog.Append(Severity.Debug, "GetCaseByID() took {0:##0.000}s.", res.Duration.TotalSeconds);
                // Same rule as above: the stat array is returned only for Success with content,
                // otherwise null.
                return res != null && res.Status == ResponseStatus.Success && res.HasContent ? res.Content.Array : null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        public static bool CaseIsMine(int caseId) {
            // The throw expression returns true for any connected user and raises
            // AuthenticationException otherwise.
            return UserConnected? true : throw new AuthenticationException();
        }

        //
        // Case Manager Dashboard Reports section
        //
        public static CaseReportStatusCount[] GetCaseReportStatusCount(out MessagingError err) {
            if(!UserConnected) throw new AuthenticationException();
            try {
                var res = _authProxy.GetCaseReportStatusCount(ClientChunk);
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return res != null && res.Status == ResponseStatus.Success && res.HasContent ? res.Content.Array : null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        public static CaseReportClosingByGroup[] GetCaseReportClosingByGroup(out MessagingError err) {
            if(!UserConnected) throw new AuthenticationException();
            try {
                var res = _authProxy.GetCaseReportClosingByGroup(ClientChunk);
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return res != null && res.Status == ResponseStatus.Success && res.HasContent ? res.Content.Array : null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        public static CaseReportTimeByGroup[] GetCaseReportTimeByGroup(out MessagingError err) {
            if(!UserConnected) throw new AuthenticationException();
            try {
                var res = _authProxy.GetCaseReportTimeByGroup(ClientChunk);
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return res != null && res.Status == ResponseStatus.Success && res.HasContent ? res.Content.Array : null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        public static CaseReportOpenCases[] GetCaseReportOpenCases(out MessagingError err) {
            if(!UserConnected) throw new AuthenticationException();
            try {
                var res = _authProxy.GetCaseReportOpenCases(ClientChunk);
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return res != null && res.Status == ResponseStatus.Success && res.HasContent ? res.Content.Array : null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The assigned-cases report is typed with the same element type as the closing-by-group
        /// report, so both arrays share one shape.
        /// </summary>
        public static CaseReportClosingByGroup[] GetCaseReportAssignedCases(out MessagingError err) {
            if(!UserConnected) throw new AuthenticationException();
            try {
                var res = _authProxy.GetCaseReportAssignedCases(ClientChunk);
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return res != null && res.Status == ResponseStatus.Success && res.HasContent ? res.Content.Array : null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        //
        // GetAggregatedValue
        //
        public static AggregatedValues GetAggregatedValue(BODef boDef, BOPropertyDef pDef, AggregateOperationCode opCode,
                                                          BOPropertyDef groupByPdef, BOFilter filter, out MessagingError err) {
            // Connection is checked before the try, so a disconnected caller gets an exception
            // rather than an error code.
            if(!UserConnected) throw new AuthenticationException();
            DataResponse<AggregatedValues> res = null;
            try {
                // The aggregate query goes through the data proxy with UserID.Chunk. The operation
                // is sent as the enum member name from ToString(), and a null group-by property is
                // sent as an empty string.
                res = _dataProxy.GetAggregatedValue(UserID.Chunk, boDef.Name, opCode.ToString(), pDef.Name,
                                                    groupByPdef == null? string.Empty : groupByPdef.Name, filter);
            } catch (Exception ex) {
                // This path logs at Error severity, where the methods above use Exception.
                TraceLog.Append(Severity.Error, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
            // Success without content is not passed through as Success; it is rewritten to NoData
            // below.
            if (res.Status == ResponseStatus.Success) {
                if (res.HasContent) {
                    err = new MessagingError(ResponseStatus.Success);
                    return res.Content;
                }
                // A successful query that matched nothing yields NoData with a fixed message, so
                // callers can tell an empty result from a failure.
                err = new MessagingError(ResponseStatus.NoData, message: "No record found");
                return null;
            }
            err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
            return null;
        }

        /// <summary>
        /// Fetches the XSD map elements for the given xsd_type, after confirming the service
        /// exposes GetXsdMapElements.
        /// </summary>
        public static XsdMapElement[] GetXsdMap(out MessagingError err, int xsd_type) {
            if(!UserConnected) throw new AuthenticationException();
            // The capability check runs after the connection check, so a disconnected user gets an
            // exception before any version probing.
            if(!authdisc.FunctionOrTypeExists("GetXsdMapElements")) {
                err = new MessagingError(ResponseStatus.WSVersion);
                return null;
            }
            DataResponse<ArrayContainer<XsdMapElement>> r =null;
            try {
                r = _authProxy.GetXsdMapElements(UserID.Chunk, xsd_type);
            } catch (Exception ex) {
                TraceLog.Append(Severity.Error, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
            if(r.Status != ResponseStatus.Success) {
                // Failures keep the response's isolation status as well as its status, exception,
                // message and extra value.
                err = new MessagingError(r.Status, r.IsolationStatus, r.Exception, r.Message, extraValue:r.ExtraValue);
                return null;
            }
            // Both the status and the isolation status are reported as Success even when the
            // result is null.
            err = new MessagingError(ResponseStatus.Success, ResponseIsolationStatus.Success);
            // On success without content, null is returned.
            return r.HasContent ? r.Content.Array : null;
        }

        /// <summary>
        /// Lists uploaded files for the given xsd_type. The forgroups flag can only be honoured by
        /// the newer service method.
        /// </summary>
        public static DataUpload[] GetUploadedFilesList(bool forgroups, int xsd_type, out MessagingError err) {
            // The capability checks come before the connection check, so a service without these
            // methods reports WSVersion even when no user is connected.
            if(!authdisc.FunctionOrTypeExists("GetUploadedFilesList")) {
                TraceLog.Append(Severity.Exception, "Web service doesn't expose GetUploadedFilesList() method");
                err = new MessagingError(ResponseStatus.WSVersion);
                return null;
            }
            // backCompat is true when the newer GetUploadedFilesList2 exists, and in that case the
            // newer method is the one called.
            bool backCompat = authdisc.FunctionOrTypeExists("GetUploadedFilesList2");
            // Asking for group lists from a service that only has the older method fails with
            // WSVersion. With forgroups false, the older method is used and the flag is simply not
            // sent.
            if (forgroups && !backCompat) {
                TraceLog.Append(Severity.Exception, "Web service doesn't expose GetUploadedFilesList2() method");
                err = new MessagingError(ResponseStatus.WSVersion);
                return null;
            }
            if(!UserConnected) throw new AuthenticationException();
            try {
                DataResponse<ArrayContainer<DataUpload>> res = backCompat? _authProxy.GetUploadedFilesList2(UserID.Chunk, forgroups, xsd_type) : _authProxy.GetUploadedFilesList(UserID.Chunk, xsd_type);
                if (res.Status == ResponseStatus.Success && res.HasContent) {
                    // extraValue carries the number of returned items, e.g. 4 for a four-element
                    // list.
                    err = new MessagingError(ResponseStatus.Success, extraValue: res.Content.Length);
                    return res.Content.Array;
                } else if (res.Status == ResponseStatus.NoData) {
                    err = new MessagingError(ResponseStatus.NoData);
                    return null;
                } else {
                    err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                    return null;
                }
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Starts an upload from the DataUpload metadata and returns the status records the service
        /// sends back.
        /// </summary>
        public static UploadStatusInfo[] BeginDataUpload(DataUpload du, out MessagingError err) {
            if(!UserConnected) throw new AuthenticationException();
            // Either service method suffices; only when both are absent does the call fail with
            // WSVersion.
            if(!authdisc.FunctionOrTypeExists("BeginDataUpload") && !authdisc.FunctionOrTypeExists("BeginDataUpload2")) {
                TraceLog.Append(Severity.Exception, "Web service doesn't expose BeginDataUpload() and/or BeginDataUpload2() method");
                err = new MessagingError(ResponseStatus.WSVersion);
                return null;
            }
            try {
                DataResponse<ArrayContainer<UploadStatusInfo>> res;
                if(authdisc.FunctionOrTypeExists("BeginDataUpload2")) {
                    // The newer method is preferred whenever it exists, and it is the only one
                    // that also sends du.OpID.
                    res = _authProxy.BeginDataUpload2(UserID.Chunk, du.FileName, du.FileUploadPath, du.FileSize, du.UploaderLocalName, du.UploaderComputerName, du.XsdId, du.Description, du.OpID, du.Md5, du.FileModificationDate, du.Filecreationdate);
                } else {
                    // backward compatibility
                    TraceLog.Append(Severity.Exception, "Using backward compatibility BeginDataUpload function (OPID not supported)");
                    // The older method takes the same fields minus OpID, so the operation id is
                    // dropped on this path.
                    res = _authProxy.BeginDataUpload(UserID.Chunk, du.FileName, du.FileUploadPath, du.FileSize, du.UploaderLocalName, du.UploaderComputerName, du.XsdId, du.Description, du.Md5, du.FileModificationDate, du.Filecreationdate);
                }

                if (res.Status == ResponseStatus.Success && res.HasContent) {
                    err = new MessagingError(ResponseStatus.Success, extraValue: res.Content.Length);
                    return res.Content.Array;
                }
                // An empty successful response is folded into NoData, so callers test for NoData
                // rather than for a null array alone.
                if (res.Status == ResponseStatus.NoData || (res.Status == ResponseStatus.Success && !res.HasContent)) {
                    err = new MessagingError(ResponseStatus.NoData);
                    return null;
                }
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Sends one block of bytes for the upload identified by documentid. data and offset are
        /// passed through unchanged, with no size or range check here.
        /// </summary>
        public static UploadStatusInfo[] UploadDataChunk(out MessagingError err, byte[] data, long offset, int documentid) {
            // Unlike BeginDataUpload, the capability check precedes the connection check.
            if(!authdisc.FunctionOrTypeExists("UploadDataChunk")) {
                TraceLog.Append(Severity.Exception, "Web service doesn't expose UploadDataChunk() method");
                err = new MessagingError(ResponseStatus.WSVersion);
                return null;
            }
            if(!UserConnected) throw new AuthenticationException();
            try {
                DataResponse<ArrayContainer<UploadStatusInfo>> res = _authProxy.UploadDataChunk(UserID.Chunk, data, offset, documentid);
                if (res.Status == ResponseStatus.Success && res.HasContent) {
                    err = new MessagingError(ResponseStatus.Success, extraValue: res.Content.Length);
                    return res.Content.Array;
                }
                // Success without content and an explicit NoData both map to NoData; any other
                // status is passed through below.
                if (res.Status == ResponseStatus.NoData || (res.Status == ResponseStatus.Success && !res.HasContent)) {
                    err = new MessagingError(ResponseStatus.NoData);
                    return null;
                }
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Finishes the upload identified by documentid, sending the caller's checksum bytes to the
        /// service unchanged.
        /// </summary>
        public static UploadStatusInfo[] EndDataUpload(out MessagingError err, int documentid, byte[] checksum) {
            if(!authdisc.FunctionOrTypeExists("EndDataUpload")) {
                TraceLog.Append(Severity.Exception, "Web service doesn't expose EndDataUpload() method");
                err = new MessagingError(ResponseStatus.WSVersion);
                return null;
            }
            if(!UserConnected) throw new AuthenticationException();
            try {
                // The response shape and status mapping match UploadDataChunk, so callers can
                // handle begin, chunk and end results the same way.
                DataResponse<ArrayContainer<UploadStatusInfo>> res = _authProxy.EndDataUpload(UserID.Chunk, documentid, checksum);
                if (res.Status == ResponseStatus.Success && res.HasContent) {
                    err = new MessagingError(ResponseStatus.Success, extraValue: res.Content.Length);
                    return res.Content.Array;
                }
                if (res.Status == ResponseStatus.NoData || (res.Status == ResponseStatus.Success && !res.HasContent)) {
                    err = new MessagingError(ResponseStatus.NoData);
                    return null;
                }
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return null;
            } catch (Exception ex) {
                TraceLog.Append(Severity.Exception, ex);
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Deletes the upload identified by documentid and returns a single status record rather
        /// than an array.
        /// </summary>
        public static UploadStatusInfo DeleteUploadedFile(out MessagingError err, int documentid) {
            if(!authdisc.FunctionOrTypeExists("DeleteUploadedFile")) {
                TraceLog.Append(Severity.Exception, "Web service doesn't expose DeleteUploadedFile() method");
                err = new MessagingError(ResponseStatus.WSVersion);
                return null;
            }
            if(!UserConnected) throw new AuthenticationException();
            try {
                DataResponse<ArrayContainer<UploadStatusInfo>> res = _authProxy.DeleteUploadedFile(UserID.Chunk, documentid);
                if (res.Status == ResponseStatus.Success && res.HasContent) {
                    err = new MessagingError(ResponseStatus.Success, extraValue: res.Content.Length);
                    // Only the first record is returned, while extraValue still reports how many
                    // records the service sent.
                    return res.Content.Array[0];
                }
                if (res.Status == ResponseStatus.NoData || (res.Status == ResponseStatus.Success && !res.HasContent)) {
                    err = new MessagingError(ResponseStatus.NoData);
                    return null;
                }
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return null;
            } catch (Exception ex) {
                // Exceptions here become WSE without being written to the trace log.
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Resubmits the upload identified by documentid, with the same gating, single-record
        /// result and status mapping as DeleteUploadedFile.
        /// </summary>
        public static UploadStatusInfo ResubmitUploadedFile(out MessagingError err, int documentid) {
            if(!authdisc.FunctionOrTypeExists("ResubmitUploadedFile")) {
                TraceLog.Append(Severity.Exception, "Web service doesn't expose ResubmitUploadedFile() method");
                err = new MessagingError(ResponseStatus.WSVersion);
                return null;
            }
            if(!UserConnected) throw new AuthenticationException();
            try {
                DataResponse<ArrayContainer<UploadStatusInfo>> res = _authProxy.ResubmitUploadedFile(UserID.Chunk, documentid);
                if (res.Status == ResponseStatus.Success && res.HasContent) {
                    err = new MessagingError(ResponseStatus.Success, extraValue: res.Content.Length);
                    // As with deletion, any records after the first are dropped, and their count
                    // is visible only through extraValue.
                    return res.Content.Array[0];
                }
                if (res.Status == ResponseStatus.NoData || (res.Status == ResponseStatus.Success && !res.HasContent)) {
                    err = new MessagingError(ResponseStatus.NoData);
                    return null;
                }
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return null;
            } catch (Exception ex) {
                // As in DeleteUploadedFile, the exception is returned in err but not traced.
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Lists the XSD definitions available for uploads, gated on the service exposing
        /// GetUploadXsd.
        /// </summary>
        public static UploadXsd[] GetUploadXsd(out MessagingError err) {
            if(!authdisc.FunctionOrTypeExists("GetUploadXsd")) {
                TraceLog.Append(Severity.Exception, "Web service doesn't expose GetUploadXsd() method");
                err = new MessagingError(ResponseStatus.WSVersion);
                return null;
            }
            if(!UserConnected) throw new AuthenticationException();
            try {
                DataResponse<ArrayContainer<UploadXsd>> res = _authProxy.GetUploadXsd(UserID.Chunk);
                if (res.Status == ResponseStatus.Success && res.HasContent) {
                    err = new MessagingError(ResponseStatus.Success, extraValue: res.Content.Length);
                    return res.Content.Array;
                }
                // Any response without content maps to NoData whatever its status, so an error
                // status that arrives with no content is reported as NoData; only failures that
                // carry content reach the pass-through below.
                if (res.Status == ResponseStatus.NoData || !res.HasContent) {
                    err = new MessagingError(ResponseStatus.NoData);
                    return null;
                }
                err = new MessagingError(res.Status, res.Exception, res.Message, extraValue:res.ExtraValue);
                return null;
            } catch (Exception ex) {
                // The exception is returned in err without being traced, so the caller must log it
                // if needed.
                err = new MessagingError(ResponseStatus.WSE, ex, ex.Message);
                return null;
            }
        }
    }
}
