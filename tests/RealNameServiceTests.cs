/*
 * Exercises the JXGZRJ provider against FakePlatform, a handler that records every request and
 * answers from a queue of canned replies. Each push builds a fresh host with AddRealNameService
 * and the in-memory CapPublisher, routes the JXGZRJ HTTP client to the fake and runs
 * PushAttendAsync. The tests then inspect the recorded requests and the publisher's Published
 * list. They check the body and headers sent, how the platform's JSON code decides success, and
 * which HTTP statuses are retried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using DotNetCore.CAP;
using VelraTro.Security.Model;
using VelraTro.Security.Upstream;
using Stubs;
using Xunit;

namespace BackEnd.Tests
{
    public class RealNameServiceTests
    {
        private readonly FakePlatform _platform = new FakePlatform();
        private CapPublisher _publisher;

        private readonly AuthInfo _auth = new AuthInfo { EndPoint = "http://platform.test/", AppKey = "k", AppSecret = "s" };

        /// <summary>
        /// Rebuilds the host on every call, so _publisher becomes a new, empty CapPublisher each
        /// time. FakePlatform is shared within a test, so its Requests list accumulates across
        /// calls unless it is cleared.
        /// </summary>
        private async Task<bool> PushAsync(AttendanceItem item)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Services.AddRealNameService();
            builder.Services.AddSingleton<ICapPublisher, CapPublisher>();
            // Every request made through the client named JXGZRJ reaches _platform instead of the
            // network.
            builder.Services.AddHttpClient("JXGZRJ").ConfigurePrimaryHttpMessageHandler(() => this._platform);
            var app = builder.Build();
            this._publisher = (CapPublisher)app.Services.GetRequiredService<ICapPublisher>();
            return await app.Services.GetRequiredKeyedService<BaseRealNameService>("JXGZRJ").PushAttendAsync(item, this._auth);
        }

        /// <summary>
        /// Only Code varies between tests; the other fields fix the expected JSON in the first
        /// test.
        /// </summary>
        private static AttendanceItem Item(string code) => new AttendanceItem
        {
            Guid = "g1", Id = "360702199001011234", Code = code, Name = "Li", DateTime = new DateTime(2026, 12, 1, 8, 5, 9), Mode = 1, Image = "aW1n",
        };

        [Fact]
        public async Task PushSendsSignedAttendanceAndPublishesResult()
        {
            // Queue one reply per expected request, because FakePlatform throws if asked for more.
            this._platform.Replies.Enqueue((HttpStatusCode.OK, "{\"code\":200}"));

            Assert.True(await this.PushAsync(Item("42")));

            var request = Assert.Single(this._platform.Requests);
            // In the expected body, Code "42" becomes a numeric worker_id and DateTime uses
            // Global.DateTimeFormat. Mode is sent as last_entry_mark and Image as img.
            string body = "{\"worker_id\":42,\"id_card\":\"360702199001011234\",\"worker_name\":\"Li\",\"attendance_time\":\"2026-12-01 08:05:09\",\"last_entry_mark\":1,\"img\":\"aW1n\"}";
            Assert.Equal("POST", request.Method);
            // Expects the endpoint's trailing slash not to be doubled before the path.
            Assert.Equal("http://platform.test/inspect_platform/openapi/attendance", request.Uri);
            Assert.Equal("a19z", request.Token);
            Assert.Equal(body, request.Body);
            var published = Assert.Single(this._publisher.Published);
            // Results go out under ResultHandler's full type name, one message per accepted push.
            // Each echoes the item's Guid and the exact URI, method and body sent.
            Assert.Equal(typeof(ResultHandler).FullName, published.Name);
            var result = Assert.IsType<UpstreamResult>(published.Content);
            Assert.True(result.IsSuccessful);
            Assert.Equal(("g1", request.Uri, "POST", body), (result.Guid, result.Uri, result.Method, result.Body));
        }

        [Fact]
        public async Task NonNumericCodeIsLeftOutAndRefusedPushIsNotPublished()
        {
            // The reply is HTTP 200 but carries a JSON code of 500, so success must depend on the
            // body's code and not only on the status.
            this._platform.Replies.Enqueue((HttpStatusCode.OK, "{\"code\":500,\"message\":\"worker unknown\"}"));

            Assert.False(await this.PushAsync(Item("W-7")));

            // A non-numeric Code such as W-7 must leave the worker_id key out entirely; a null
            // value would still contain the key.
            Assert.DoesNotContain("worker_id", Assert.Single(this._platform.Requests).Body);
            Assert.Empty(this._publisher.Published);
        }

        [Fact]
        public async Task TransientStatusIsRetriedAndClientErrorIsNot()
        {
            // A 503 followed by a 200 must give two requests and one published result.
            this._platform.Replies.Enqueue((HttpStatusCode.ServiceUnavailable, ""));
            this._platform.Replies.Enqueue((HttpStatusCode.OK, "{\"code\":200}"));
            await this.PushAsync(Item("42"));
            Assert.Equal(2, this._platform.Requests.Count);
            Assert.Single(this._publisher.Published);

            // Requests is cleared because the same FakePlatform serves both pushes. Published
            // needs no clearing, since PushAsync creates a new publisher.
            this._platform.Requests.Clear();
            // A 400 must not be retried: expect one request, false, and nothing published.
            this._platform.Replies.Enqueue((HttpStatusCode.BadRequest, "bad"));
            Assert.False(await this.PushAsync(Item("42")));
            Assert.Single(this._platform.Requests);
            Assert.Empty(this._publisher.Published);
        }

        /// <summary>
        /// Records each request's method, URI, token header and body, then answers with the next
        /// queued status and body.
        /// </summary>
        private class FakePlatform : HttpMessageHandler
        {
            public Queue<(HttpStatusCode Status, string Body)> Replies { get; } = new Queue<(HttpStatusCode Status, string Body)>();

            public List<(string Method, string Uri, string Token, string Body)> Requests { get; } = new List<(string Method, string Uri, string Token, string Body)>();

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string body = await request.Content.ReadAsStringAsync(cancellationToken);
                // GetValues throws when the token header is missing, and Single throws when the
                // header has more than one value, so either case makes this handler throw.
                this.Requests.Add((request.Method.Method, request.RequestUri.ToString(), request.Headers.GetValues("token").Single(), body));
                // Dequeue throws on an empty queue, so an unexpected extra request, such as one
                // more retry, surfaces as an exception.
                var reply = this.Replies.Dequeue();
                return new HttpResponseMessage(reply.Status) { Content = new StringContent(reply.Body) };
            }
        }
    }
}
