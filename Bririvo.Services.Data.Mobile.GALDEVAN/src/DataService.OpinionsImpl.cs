/*
 * Runs opinion lookups keyed by diagnostic, disease, employee, operation or therapy. Each method
 * packs the id and the paging values into that lookup's ClientRequest and hands it to the
 * enclosing service's GetDataAsync through the shared _dataService field. All five use the same
 * call shape: a three-hour TimeSpan, false, the caller's refresh flag and false. They differ only
 * in their request and result types, and nothing else is stored here.
 */
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Site.Api.Abstractions.Data.Opinions.GetOpinionsByDiagnostic;
using Result = Bririvo.Site.Api.Abstractions.Data.Opinions.GetOpinionsByDiagnostic.Result;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService
    {
        public partial class OpinionsImpl: IOpinions
        {
            /// <summary>
            /// Skip and take are copied into the request unchanged. When chunkLength is omitted,
            /// the request carries null rather than any default length.
            /// </summary>
            public async Task<MethodResult<Result>> GetOpinionsByDiagnostic(int diagnosticId, int skip, int take, int? chunkLength = null, bool refresh = false)
            {
                // The TimeSpan and the two other booleans are fixed, so refresh is the only
                // caller-controlled flag that reaches GetDataAsync; editing these values changes
                // diagnostic lookups alone.
                return await _dataService.GetDataAsync<ClientRequest, MethodResult<Result>>(new ClientRequest
                {
                    DiagnosticId = diagnosticId
                    , Skip = skip
                    , Take = take
                    , ChunkLength = chunkLength
                }, TimeSpan.FromHours(3), false, refresh, false).ConfigureAwait(false);
            }

            /// <summary>
            /// Mirrors the diagnostic lookup, with DiseaseId as the key. Both type arguments name
            /// the GetOpinionsByDisease types explicitly, because the short names resolve to the
            /// diagnostic types.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Opinions.GetOpinionsByDisease.Result>> GetOpinionsByDisease(int diseaseId, int skip, int take, int? chunkLength = null, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Opinions.GetOpinionsByDisease.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Opinions.GetOpinionsByDisease.Result>>(new Site.Api.Abstractions.Data.Opinions.GetOpinionsByDisease.ClientRequest
                {
                    DiseaseId = diseaseId
                    , Skip = skip
                    , Take = take
                    , ChunkLength = chunkLength
                }, TimeSpan.FromHours(3), false, refresh, false).ConfigureAwait(false);
            }

            public async Task<MethodResult<Site.Api.Abstractions.Data.Opinions.GetOpinionsByEmployee.Result>> GetOpinionsByEmployee(int employeeId, int skip, int take, int? chunkLength = null, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Opinions.GetOpinionsByEmployee.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Opinions.GetOpinionsByEmployee.Result>>(new Site.Api.Abstractions.Data.Opinions.GetOpinionsByEmployee.ClientRequest
                {
                    EmployeeId = employeeId
                    , Skip = skip
                    , Take = take
                    , ChunkLength = chunkLength
                }, TimeSpan.FromHours(3), false, refresh, false).ConfigureAwait(false);
            }

            public async Task<MethodResult<Site.Api.Abstractions.Data.Opinions.GetOpinionsByOperation.Result>> GetOpinionsByOperation(int operationId, int skip, int take, int? chunkLength = null, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Opinions.GetOpinionsByOperation.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Opinions.GetOpinionsByOperation.Result>>(new Site.Api.Abstractions.Data.Opinions.GetOpinionsByOperation.ClientRequest
                {
                    OperationId = operationId
                    , Skip = skip
                    , Take = take
                    , ChunkLength = chunkLength
                }, TimeSpan.FromHours(3), false, refresh, false).ConfigureAwait(false);
            }

            /// <summary>
            /// The last of the five wrappers. A new lookup would follow the same pattern: its own
            /// ClientRequest, the matching Result and the same argument list to GetDataAsync.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Opinions.GetOpinionsByTherapy.Result>> GetOpinionsByTherapy(int therapyId, int skip, int take, int? chunkLength = null, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Opinions.GetOpinionsByTherapy.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Opinions.GetOpinionsByTherapy.Result>>(new Site.Api.Abstractions.Data.Opinions.GetOpinionsByTherapy.ClientRequest
                {
                    TherapyId = therapyId
                    , Skip = skip
                    , Take = take
                    , ChunkLength = chunkLength
                }, TimeSpan.FromHours(3), false, refresh, false).ConfigureAwait(false);
            }
        }

    }
}
