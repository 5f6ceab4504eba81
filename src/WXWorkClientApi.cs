/*
 * Calls the WeCom server API with an access token fixed at construction. Each endpoint method
 * builds a RestRequest for one relative path, adds query parameters or a JSON body produced by
 * ToJson, and hands it to Execute. Execute appends the token, sends the request to BaseUrl and
 * parses the JSON reply into the requested result type. GetMedia and GetMediaJssdk skip Execute,
 * add the token themselves and return the raw response bytes unparsed.
 */
using Jalrano.WXWork.Models;
using Jalrano.WXWork.Utility.Json;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace Jalrano.WXWork
{
    /// <summary>
    /// 企业微信 核心api
    /// </summary>
    public class WXWorkClientApi
    {

        /// <summary>
        /// The field is set once in the constructor and is readonly, so every request from one
        /// instance carries the same token; using a new token means creating a new instance.
        /// </summary>
        public readonly string accessToken;

        /// <summary>
        /// The relative paths in the requests below resolve against this shared base address.
        /// </summary>
        private static string BaseUrl => STConfig.BaseUrl;

        public WXWorkClientApi(string accessToken)
        {
            this.accessToken = accessToken;
        }

        private string GetToken()
        {
            return accessToken;
        }

        private TokenView RefreshToken(WorkConfig config)
        {
            // This check runs first, so a missing config fails with ArgumentException before any
            // network call.
            if (config == null)
            {
                throw new System.ArgumentException(" WorkConfig is null ");
            }
            // The corp id and secret go into the query string of a full gettoken address rather
            // than BaseUrl, and the stored accessToken is not used here.
            var client = new RestClient($"https://qyapi.weixin.qq.com/cgi-bin/gettoken?corpid={config.CorpId}&corpsecret={config.CorpSecret}");
            client.Timeout = -1;
            var request = new RestRequest(Method.GET);
            IRestResponse response = client.Execute(request);
            //返回结果
            TokenView rs = JsonConvert.DeserializeObject<TokenView>(response.Content);
            // ExpiresIn counts seconds from now, so a value of 7200 puts ExpiresData two hours
            // after the local time of the call.
            rs.ExpiresData = DateTime.Now.AddSeconds(rs.ExpiresIn);
            return rs;
        }


        /// <summary>
        /// The endpoint methods share this helper: it adds access_token to the request's query,
        /// sends the request, and turns the body into T.
        /// </summary>
        public T Execute<T>(RestRequest request) where T : new()
        {
            var client = new RestClient(BaseUrl);
            request.AddQueryParameter("access_token", GetToken());
            IRestResponse<T> response = client.Execute<T>(request);
            // RestSharp sets ErrorException when sending or its own deserialization fails, and it
            // is rethrown wrapped in ApplicationException; a reply with an HTTP error status
            // leaves it null and is still parsed into T.
            if (response.ErrorException != null)
            {
                const string message = "Error retrieving response.  Check inner details for more info.";
                throw new ApplicationException(message, response.ErrorException);
            }
            // The body is parsed again with Json.NET, so the mapping onto T follows Json.NET's
            // rules, and an empty body yields null for a reference type.
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        /// <summary>
        /// 获取jsapiticket
        /// </summary>
        public TicketTokenView GetJsapiTicket()
        {
            // Only the token is sent, and Execute adds it.
            var request = new RestRequest("/get_jsapi_ticket", Method.GET);
            return this.Execute<TicketTokenView>(request);
        }

        /// <summary>
        /// The ticket type defaults to agent_config and is sent unchanged in the type query
        /// parameter.
        /// </summary>
        public TicketTokenView TicketGet(string strtype = "agent_config")
        {
            var request = new RestRequest("/ticket/get", Method.GET);
            request.AddQueryParameter("type", strtype);
            return this.Execute<TicketTokenView>(request);
        }

        /// <summary>
        /// 部门列表
        /// </summary>
        public DepartmentListResultModel DepartmentList(int id = 0)
        {
            var request = new RestRequest("/department/list", Method.GET);
            // Zero means no id parameter is sent, so the list is not narrowed to one department.
            if (id != 0)
            {
                request.AddQueryParameter("id", id.ToString());
            }
            return this.Execute<DepartmentListResultModel>(request);
        }


        public UserListResultModel UserList(string departmentId, int fetchchild = 0)
        {
            var request = new RestRequest("/user/list", Method.GET);
            request.AddQueryParameter("department_id", departmentId);
            // Only the value 1 adds fetch_child; 0 or any other value sends the request without
            // it.
            if (fetchchild == 1)
            {
                request.AddQueryParameter("fetch_child", "1");
            }
            return this.Execute<UserListResultModel>(request);
        }


        public UserListResultModel UserSimplelist(string departmentId, int fetchchild = 0)
        {
            var request = new RestRequest("/user/simplelist", Method.GET);
            request.AddQueryParameter("department_id", departmentId);
            if (fetchchild == 1)
            {
                request.AddQueryParameter("fetch_child", "1");
            }
            return this.Execute<UserListResultModel>(request);
        }


        public FollowUserResultModel GetFollowUserList()
        {
            var request = new RestRequest("/externalcontact/get_follow_user_list", Method.GET);
            return this.Execute<FollowUserResultModel>(request);
        }

        public TagListResultModel GetTagList()
        {
            var request = new RestRequest("/tag/list", Method.GET);
            return this.Execute<TagListResultModel>(request);
        }

        public AddContactWayResultWay? AddContactWay(ContactWayParamsModel paramsModel)
        {
            var request = new RestRequest("/externalcontact/add_contact_way", Method.POST);
            // The model is serialized with ToJson and sent as the raw request body under the
            // application/json content type; the methods below that post a model do the same.
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<AddContactWayResultWay>(request);
        }

        public AddContactWayResultWay? UpdateContactWay(ContactWayParamsModel paramsModel)
        {
            var request = new RestRequest("/externalcontact/update_contact_way", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<AddContactWayResultWay>(request);
        }


        public TagResultModel? AddCorpTag(TagParamsModel paramsModel)
        {
            // Both checks run before any request is built: a null TagList and an empty TagList
            // each throw ArgumentException.
            if (paramsModel.TagList == null)
            {
                throw new System.ArgumentException(" tagList not null ");
            }
            if (paramsModel.TagList.Count == 0)
            {
                throw new System.ArgumentException(" TagList is params ");
            }

            var request = new RestRequest("/externalcontact/add_corp_tag", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<TagResultModel>(request);
        }

        public BaseRetModle? EditCorpTag(EditCorpTagModel paramsModel)
        {
            var request = new RestRequest("/externalcontact/edit_corp_tag", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<BaseRetModle>(request);
        }


        public BaseRetModle? DelCorpTag(DelCorpTagModel paramsModel)
        {
            var request = new RestRequest("/externalcontact/del_corp_tag", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<BaseRetModle>(request);
        }

        /// <summary>
        /// 获取外部联系人list
        /// </summary>
        public ExternalContactListResultModel ExternalContactList(string userid)
        {
            var request = new RestRequest("/externalcontact/list", Method.GET);
            request.AddQueryParameter("userid", userid);
            return this.Execute<ExternalContactListResultModel>(request);
        }

        /// <summary>
        /// 获取外部联系人详情
        /// </summary>
        public ExternalContactResultModel ExternalGet(string external_userid)
        {
            var request = new RestRequest("/externalcontact/get", Method.GET);
            // The external user id travels in the query string, so this is a plain GET with no
            // body.
            request.AddQueryParameter("external_userid", external_userid);
            return this.Execute<ExternalContactResultModel>(request);
        }

        /// <summary>
        /// 获取「联系客户统计」数据
        /// </summary>
        public UserBehaviorDataModel GetUserBehaviorData(UserBehaviorDataParams paramsModel)
        {
            var request = new RestRequest("/externalcontact/get_user_behavior_data", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(true), ParameterType.RequestBody);
            return this.Execute<UserBehaviorDataModel>(request);
        }

        /// <summary>
        /// 获取「群聊数据统计（按群主聚合）」数据
        /// </summary>
        public UserStatisticModel GetGroupchat(UserStatisticParams paramsModel)
        {
            var request = new RestRequest("/externalcontact/groupchat/statistic", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(true), ParameterType.RequestBody);
            return this.Execute<UserStatisticModel>(request);
        }


        /// <summary>
        /// 获取客户群列表
        /// </summary>
        public GroupChatListResultModel GroupChatList(GroupChatListParamsModel paramsModel = null)
        {
            var request = new RestRequest("externalcontact/groupchat/list", Method.POST);
            // A null model sends the POST with no body at all, not an empty JSON object.
            if (paramsModel != null)
            {
                request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            }
            return this.Execute<GroupChatListResultModel>(request);
        }

        /// <summary>
        /// 获取企业客户群详情
        /// </summary>
        public GroupChatGetResultModel GroupChatGet(string chatId, int needname = 1)
        {
            var request = new RestRequest("externalcontact/groupchat/get", Method.POST);
            // The chat id and needname are wrapped in a params model so they go out as a JSON
            // body, not as query parameters; needname defaults to 1.
            var model = new GroupChatGetParamsModel
            {
                ChatId = chatId,
                NeedName = needname
            };
            request.AddParameter("application/json", model.ToJson(), ParameterType.RequestBody);
            return this.Execute<GroupChatGetResultModel>(request);
        }


        public TagsResultModel CorpTagList(GroupChatListParamsModel paramsModel = null)
        {
            var request = new RestRequest("/externalcontact/get_corp_tag_list", Method.POST);
            return this.Execute<TagsResultModel>(request);
        }

        /// <summary>
        /// 获取企业已配置的「联系我」方式
        /// </summary>
        public ContactWayResultModel ListContactWay()
        {
            var request = new RestRequest("/externalcontact/list_contact_way", Method.POST);
            return this.Execute<ContactWayResultModel>(request);
        }



        /// <summary>
        /// 编辑客户企业标签
        /// </summary>
        public BaseRetModle? MarkTag(MarkTagModel paramsModel)
        {
            var request = new RestRequest("/externalcontact/mark_tag", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<BaseRetModle>(request);
        }


        /// <summary>
        /// 上传临时素材
        /// </summary>
        public MediaResultModel? MediaUpdate(string type, string mediafile)
        {
            // Both arguments are checked up front, so an empty type or file path fails with
            // ArgumentException before anything is sent.
            if (string.IsNullOrEmpty(type))
            {
                throw new ArgumentException(" type is required ");
            }

            if (string.IsNullOrEmpty(mediafile))
            {
                throw new ArgumentException(" mediafile is required ");
            }

            var request = new RestRequest("/media/upload", Method.POST);
            // The media type goes in the query string, while the file travels in the request body.
            request.AddQueryParameter("type", type);
            // The file at this path is attached as a multipart part named media.
            request.AddFile("media", mediafile);
            return this.Execute<MediaResultModel>(request);
        }

        public MediaImgResultModel? MediaUploadimg(string mediafile)
        {
            var request = new RestRequest("/media/uploadimg", Method.POST);
            request.AddFile("media", mediafile);
            return this.Execute<MediaImgResultModel>(request);
        }

        /// <summary>
        /// 获取临时素材
        /// </summary>
        public byte[] GetMedia(string mediaId)
        {
            // This method bypasses Execute so the reply is not parsed as JSON; the token is added
            // by hand, and the raw body bytes are returned without checking the status or
            // ErrorException.
            var client = new RestClient(BaseUrl);
            var request = new RestRequest("media/get", Method.GET);
            request.AddQueryParameter("media_id", mediaId);
            request.AddQueryParameter("access_token", GetToken());
            var response = client.Execute(request);
            return response.RawBytes;
        }

        /// <summary>
        /// 获取高清临时素材
        /// </summary>
        public byte[] GetMediaJssdk(string mediaId)
        {
            // This follows the same raw-bytes path as GetMedia, against the jssdk variant of the
            // media endpoint.
            var client = new RestClient(BaseUrl);
            var request = new RestRequest("media/get/jssdk", Method.GET);
            request.AddQueryParameter("media_id", mediaId);
            request.AddQueryParameter("access_token", GetToken());
            var response = client.Execute(request);
            return response.RawBytes;
        }

        /// <summary>
        /// 创建标签
        /// </summary>
        public TagCreateModel TagCreate(TagCreateParams paramsModel)
        {
            var request = new RestRequest("/tag/create", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<TagCreateModel>(request);
        }

        /// <summary>
        /// 编辑标签
        /// </summary>
        public BaseRetModle TagUpdate(TagCreateParams paramsModel)
        {
            var request = new RestRequest("/tag/update", Method.POST);
            // Create and update post the same TagCreateParams model; only the path differs.
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<BaseRetModle>(request);
        }

        /// <summary>
        /// 删除标签
        /// </summary>
        public BaseRetModle TagDelete(string tagid)
        {
            // Tag deletion is a GET with the tag id in the query string, not a JSON body.
            var request = new RestRequest("/tag/delete", Method.GET);
            request.AddQueryParameter("tagid", tagid);
            return this.Execute<BaseRetModle>(request);
        }

        /// <summary>
        /// 获取标签成员
        /// </summary>
        public TagGetModel TagGet(string tagid)
        {
            var request = new RestRequest("/tag/get", Method.GET);
            request.AddQueryParameter("tagid", tagid);
            return this.Execute<TagGetModel>(request);
        }

        /// <summary>
        /// 增加标签成员
        /// </summary>
        public TagGetModel TagAddTagusers(TagAddtagusersParams paramsModel)
        {
            // Adding and removing tag members share one params model, and both parse the reply
            // into TagGetModel.
            var request = new RestRequest("/tag/addtagusers", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<TagGetModel>(request);
        }

        /// <summary>
        /// 删除标签成员
        /// </summary>
        public TagGetModel TagDelTagusers(TagAddtagusersParams paramsModel)
        {
            var request = new RestRequest("/tag/deltagusers", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<TagGetModel>(request);
        }

        /// <summary>
        /// 获取标签列表
        /// </summary>
        public TagGetModel TagList(TagAddtagusersParams paramsModel)
        {
            // This POST with a body goes to the same /tag/list path that GetTagList requests with
            // a GET and no body.
            var request = new RestRequest("/tag/list", Method.POST);
            request.AddParameter("application/json", paramsModel.ToJson(), ParameterType.RequestBody);
            return this.Execute<TagGetModel>(request);
        }


    }
}
