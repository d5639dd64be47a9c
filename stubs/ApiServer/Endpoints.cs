// Stand-in for the app's REST API: every endpoint the services call (shared API.md), computed from the in-memory data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Symelix.NFP.App.Models;
using Symelix.NFP.App.Security;
using Symelix.NFP.Entity.Portable;

namespace ApiServer
{
    internal sealed class Req
    {
        public string Method, Body, Cookie, Token, Auth, LastRef;
        public string[] Seg;
        public IQueryCollection Q;
        public int Port;
        public string Arg(int i) => i < Seg.Length ? Seg[i] : "";
        public int Int(string name, int def) => int.TryParse(Q[name].ToString(), out var v) ? v : def;
    }

    internal sealed class Res
    {
        public int Status;
        public string Body;
        public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public Res With(string name, object value) { Headers.Add(new KeyValuePair<string, string>(name, Convert.ToString(value, CultureInfo.InvariantCulture))); return this; }
    }

    internal sealed partial class Store
    {
        // Dates go out as "yyyy-MM-ddTHH:mm:ss" without a zone; enums as numbers (Newtonsoft defaults otherwise).
        static readonly JsonSerializerSettings Js = new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd'T'HH:mm:ss" };
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static Res J(object o, int status = 200) => new Res { Status = status, Body = JsonConvert.SerializeObject(o, Js) };
        static Res Raw(string text) => new Res { Status = 200, Body = text };
        static Res N(int status = 204) => new Res { Status = status };
        static Res E(int status, string msg, long code = 0) =>
            J(new[] { new { code, userMessage = msg, internalMessage = msg, moreInfo = (string)null } }, status);
        static string Digits(string s) => new string((s ?? "").Where(char.IsDigit).ToArray());

        public Res Handle(Req r)
        {
            lock (this)
            {
                try { return Route(r); }
                catch (Exception ex) when (ex is JsonException || ex is FormatException || ex is InvalidCastException || ex is ArgumentException)
                { return E(400, "Requisição inválida: " + ex.Message); }
            }
        }

        Res Route(Req r)
        {
            string a = r.Arg(0).ToLowerInvariant(), b = r.Arg(1).ToLowerInvariant(), c = r.Arg(2).ToLowerInvariant(), m = r.Method;
            var sessionLogin = SessionLogin(r.Cookie);
            var session = _users.FirstOrDefault(u => u.Login == sessionLogin);
            var (wrapUser, wrapPwd) = Wrap(r.Auth);

            // X-Token (TokenFactory): derived from the CPF only, so it is a secondary check; the session is the FedAuth cookie.
            bool isLogin = a == "users" && (b == "url" || b == "login" || b == "password");
            if ((isLogin || !string.IsNullOrEmpty(r.Token)) && !TokenKnown(r.Token, r.Q["user"].ToString(), wrapUser, session?.Login))
                return E(401, "Token de acesso inválido.", 401);

            if (a == "settings" && b == "online" && m == "GET") return Raw(_online ? "true" : "false");
            if (a == "users" && b == "url" && m == "GET") return J($"http://127.0.0.1:{r.Port}/api/v1");
            if (a == "users" && b == "login" && m == "GET") return Login(r, wrapUser, wrapPwd, session);
            if (a == "users" && b == "password" && m == "PUT") return Password(r, wrapUser, wrapPwd);
            if (a == "dominios" && m == "GET")
            {
                if (b == "bancos") return J(_bancos);
                if (b == "municipios") return c == "md5" ? J(_cidadesMd5) : J(_cidades);
            }

            if (session == null) return E(401, "Sessão inválida ou expirada. Faça o login novamente.", 401);
            if (!TokenFor(r.Token, session.Login)) return E(401, "Token de acesso inválido.", 401);
            var u = session;
            switch (a)
            {
                case "users": return Users(r, u, b, c);
                case "entidades": return Entities(r, u, b);
                case "atividades" when m == "GET": return b == "ultimas" ? J(Mine(u).OrderBy(Key).Take(r.Int("limite", 3)).Select(x => Base(x.E)).ToList()) : Activities(r, u);
                case "doacoes":
                case "documentos":
                    var act = long.TryParse(b, out var id) ? Mine(u).FirstOrDefault(x => x.E.CodigoAtividade == id && (x.E is DoacaoEntity) == (a == "doacoes")) : null;
                    if (act == null) return E(404, a == "doacoes" ? "Doação não encontrada." : "Documento não encontrado.");
                    if (m == "GET" && c == "") return J(act.E);
                    if (m == "PUT" && c == "exibir") return Show(r, act);
                    if (m == "DELETE" && c == "" && a == "documentos") return Reject(r, act);
                    break;
                case "expenses" when m == "GET": return Expenses(u, r.Arg(1));
            }
            return E(404, "Recurso não encontrado.");
        }

        // ---- identity ----
        static (string, string) Wrap(string auth)
        {
            if (auth == null || !auth.StartsWith("WRAP", StringComparison.OrdinalIgnoreCase)) return (null, null);
            int u = auth.IndexOf("wrap_username=", StringComparison.Ordinal), p = auth.IndexOf("wrap_password=", StringComparison.Ordinal);
            if (u < 0 || p < 0 || p < u) return (null, null);
            var user = auth.Substring(u + 14, p - u - 14).Trim().TrimEnd(',').Trim();
            return (user, auth.Substring(p + 14));
        }

        static bool TokenFor(string token, string id)
        {
            if (string.IsNullOrEmpty(token) || string.IsNullOrWhiteSpace(id)) return false;
            // Yesterday, today and tomorrow (UTC), for clock skew.
            foreach (var hours in new[] { 0, -24, 24 })
                if (new TokenFactory { OffSet = hours }.IsTokenValid(id, token)) return true;
            return false;
        }

        // A stored user's token may come with another user's login call (API.md §0), so any known user counts here.
        bool TokenKnown(string token, params string[] ids) =>
            ids.Concat(_users.Select(u => u.Login)).Any(id => TokenFor(token, id));

        User Find(string cpf) { var d = Digits(cpf); return d.Length == 0 ? null : _users.FirstOrDefault(u => u.Login == d); }

        Res Login(Req r, string wrapUser, string wrapPwd, User session)
        {
            if (wrapUser == null)
                return session == null ? E(401, "Sessão inválida ou expirada.", 401) : J(UserBody(session));
            var u = Find(wrapUser);
            if (u == null || u.Senha != wrapPwd) return E(403, "CPF ou senha inválidos.", 1);
            if (u.Bloqueado) return E(403, "Acesso bloqueado. Procure um posto de atendimento.", (long)ImpeditivoLoginEnum.BloqueioDeLogin);
            if (u.TrocarSenha) return E(302, "É obrigatória a troca da senha antes de continuar.", (long)ImpeditivoLoginEnum.TrocaDeSenhaObrigatoria);
            return NewSession(J(UserBody(u)), u);
        }

        // The session is signed rather than kept in memory, so it outlives a restart of this stand-in as the
        // real API's sessions outlive an outage (the app keeps its cookie and queued donations wait for the server).
        static readonly byte[] SessionKey = System.Text.Encoding.UTF8.GetBytes("NFP API stand-in sessions");

        static string Sign(string s) => Convert.ToHexString(System.Security.Cryptography.HMACSHA256.HashData(SessionKey, System.Text.Encoding.UTF8.GetBytes(s)));

        static string SessionLogin(string cookie)
        {
            var i = cookie?.LastIndexOf('.') ?? -1;
            return i > 0 && Sign(cookie.Substring(0, i)) == cookie.Substring(i + 1) ? cookie.Substring(0, cookie.IndexOf('.')) : null;
        }

        Res NewSession(Res res, User u)
        {
            var token = u.Login + "." + Guid.NewGuid().ToString("N");
            return res.With("Set-Cookie", $"FedAuth={token}.{Sign(token)}; Path=/");
        }

        UsuarioEntity UserBody(User u) => new UsuarioEntity
        {
            Login = u.Login, Nome = u.Nome, AcessoRestrito = u.Restrito, Alertas = u.Alerts,
            Permissoes = u.Permissoes.Select(p => Permission(u, ((AutorizacaoEnum)p).ToString())).Select(p => new AutorizacaoEntity
            { Codigo = (AutorizacaoEnum)Convert.ToInt32(p.Item1), PermiteAcesso = p.Item2 == null, Mensagens = p.Item2 == null ? new List<string>() : new List<string> { p.Item2 } }).ToList()
        };

        /// <summary>The id to send back (the enum's number, or the name as received when it is not one of Symelix.NFP.Entity.Portable's) and the denial message, if any.</summary>
        static (object, string) Permission(User u, string p)
        {
            object id = p;
            string name = p;
            if (int.TryParse(p, out var n)) { id = n; name = Enum.IsDefined(typeof(AutorizacaoEnum), n) ? ((AutorizacaoEnum)n).ToString() : p; }
            else if (Enum.TryParse<AutorizacaoEnum>(p, true, out var e) && Enum.IsDefined(typeof(AutorizacaoEnum), e)) { id = (int)e; name = e.ToString(); }
            return (id, u.Negadas.TryGetValue(name, out var msg) ? msg : null);
        }

        Res Password(Req r, string wrapUser, string wrapPwd)
        {
            var u = Find(wrapUser);
            var body = JsonConvert.DeserializeObject<SenhaUsuarioEntity>(r.Body ?? "") ?? new SenhaUsuarioEntity();
            if (u == null || u.Senha != wrapPwd || (body.Atual != null && body.Atual != u.Senha)) return E(400, "A senha atual não confere.", 1);
            if (u.Bloqueado) return E(403, "Acesso bloqueado. Procure um posto de atendimento.", 4);
            if (string.IsNullOrWhiteSpace(body.Nova) || body.Nova.Length < 6) return E(400, "A nova senha deve ter ao menos 6 caracteres.", 2);
            if (body.Nova == u.Senha) return E(400, "A nova senha deve ser diferente da atual.", 3);
            u.Senha = body.Nova;
            if (body.Lembrete != null) u.Lembrete = body.Lembrete;
            u.TrocarSenha = false;
            return NewSession(N(204), u);
        }

        // ---- /users ----
        Res Users(Req r, User u, string b, string c)
        {
            switch (b)
            {
                case "restrito": return J(u.Restrito);
                case "permissoes":
                    var (id, msg) = Permission(u, r.Arg(2));
                    return J(new { id, permite = msg == null, msgs = msg == null ? new string[0] : new[] { msg } });
                case "saldo": return Raw(u.Saldo.ToString(Inv));
                case "extrato":
                    var (_, deny) = Permission(u, nameof(AutorizacaoEnum.VisualizarExtrato));
                    if (deny != null) return E(403, deny);
                    int n = int.TryParse(r.Arg(3), out var k) ? Math.Max(k, 0) : 5;
                    return J(Enumerable.Reverse(u.Movs).Take(n).ToList());
                case "transferencia" when c == "ultima":
                    return u.UltimaTransferencia == null ? E(404, "Nenhuma transferência anterior.") : J(u.UltimaTransferencia);
                case "transferencia" when r.Method == "POST": return Transfer(r, u);
                case "doacao": return CpfDonation(r, u, c);
            }
            return E(404, "Recurso não encontrado.");
        }

        Res Transfer(Req r, User u)
        {
            var t = JsonConvert.DeserializeObject<TransferenciaEntity>(r.Body ?? "");
            if (t == null) return E(400, "Dados da transferência ausentes.");
            var bank = _bancos.FirstOrDefault(x => x.Codigo == t.Banco?.Trim());
            if (bank == null || !bank.Ativo) return E(400, "Banco não encontrado ou não habilitado para transferências.", 10);
            if (string.IsNullOrWhiteSpace(t.AgenciaNumero) || string.IsNullOrWhiteSpace(t.ContaNumero)) return E(400, "Informe a agência e a conta.", 11);
            if (t.Valor < bank.LimiteMinimo) return E(400, $"O valor mínimo para transferência ao {bank.Nome} é R$ {Money(bank.LimiteMinimo)}.", 12);
            if (u.Restrito && t.Valor != bank.LimiteMinimo) return E(403, $"Usuário com acesso restrito: só é permitido transferir R$ {Money(bank.LimiteMinimo)}.", 13);
            if (t.Valor > u.Saldo) return E(400, $"Saldo insuficiente. Saldo disponível: R$ {Money(u.Saldo)}.", 14);
            AddMov(u, -t.Valor, $"Transferência para o banco {bank.Codigo}", DateTime.Now);
            u.UltimaTransferencia = t;
            return N(201);
        }

        // ---- CPF automatic donation ----
        Res CpfDonation(Req r, User u, string c)
        {
            var today = DateTime.Today;
            var first = new DateTime(today.Year, today.Month, 1);
            var mine = _periodos.Where(p => p.CPFUsuario == u.Login);
            if (c == "ativa" || c == "futura")
            {
                var p = c == "ativa"
                    ? mine.Where(x => x.InicioVigencia <= today && today <= x.FimVigencia).OrderByDescending(x => x.InicioVigencia).FirstOrDefault()
                    : mine.Where(x => x.InicioVigencia > today).OrderBy(x => x.InicioVigencia).FirstOrDefault();
                return p == null ? E(404, "Nenhuma doação automática encontrada.") : J(p);
            }
            if (r.Method != "POST") return E(404, "Recurso não encontrado.");
            var body = JsonConvert.DeserializeObject<CPFDonationModel>(r.Body ?? "");
            if (body == null) return E(400, "Dados da doação ausentes.");
            var endOfMonth = first.AddMonths(1).AddDays(-1);
            if (c == "registrar")
            {
                var ent = _ents.FirstOrDefault(e => e.Cnpj == Digits(body.CNPJEntidade));
                if (ent == null) return E(400, "Entidade não encontrada.");
                if (!ent.Status) return E(400, $"A entidade {ent.Nome} está inativa e não pode receber doações.");
                _periodos.RemoveAll(x => x.CPFUsuario == u.Login && x.InicioVigencia > today);
                foreach (var x in mine.Where(x => x.InicioVigencia <= today && x.FimVigencia > endOfMonth))
                { x.FimVigencia = endOfMonth; x.DataAlteracao = DateTime.Now; x.ResponsavelAlteracao = u.Login; }
                _periodos.Add(new CPFDonationModel
                {
                    ID = _periodos.Select(x => x.ID).DefaultIfEmpty(0).Max() + 1, CPFUsuario = u.Login, CNPJEntidade = ent.Cnpj,
                    InicioVigencia = first.AddMonths(1), FimVigencia = Indeterminado, DataCadastro = DateTime.Now, ResponsavelCadastro = u.Login
                });
                return N(204);
            }
            if (c == "cancelar")
            {
                var p = mine.FirstOrDefault(x => x.ID == body.ID);
                if (p == null) return E(400, "Doação automática não encontrada.");
                if (p.InicioVigencia > today) _periodos.Remove(p);
                else if (p.FimVigencia > endOfMonth) { p.FimVigencia = endOfMonth; p.DataAlteracao = DateTime.Now; p.ResponsavelAlteracao = u.Login; }
                else return E(400, "Esta doação automática já está encerrada.");
                return N(204);
            }
            return E(404, "Recurso não encontrado.");
        }

        // ---- /entidades ----
        Res Entities(Req r, User u, string b)
        {
            if (b == "doacoes" && r.Method == "POST") return Donate(r, u);
            if (b == "favoritas")
            {
                if (r.Seg.Length == 2 && r.Method == "GET")
                {
                    var favs = u.Favoritas.Select(id => _ents.FirstOrDefault(e => e.Id == id)).Where(e => e != null).Select(e => Model(e, u)).ToList();
                    return favs.Count == 0 ? E(404, "Nenhuma entidade favorita.") : J(favs);
                }
                var ent = int.TryParse(r.Arg(2), out var id) ? _ents.FirstOrDefault(e => e.Id == id) : null;
                if (ent == null) return E(404, "Entidade não encontrada.");
                if (r.Method == "POST") { if (!u.Favoritas.Contains(id)) u.Favoritas.Add(id); return N(201); }
                if (r.Method == "DELETE") return u.Favoritas.Remove(id) ? N(204) : E(404, "A entidade não está entre as favoritas.");
                return E(404, "Recurso não encontrado.");
            }
            if (r.Method != "GET") return E(404, "Recurso não encontrado.");
            IEnumerable<Ent> q = _ents;
            if (r.Seg.Length == 1)
            {
                var dne = r.Q["municipio"].ToString().Trim();
                if (dne != "") q = q.Where(e => _cidades.Any(c => c.ID == e.Cidade && c.CodigoDNE == dne));
                int area = r.Int("tipo", 0);
                if (area != 0) q = q.Where(e => e.Area == area);
                var name = Fold(r.Q["razao"].ToString().Trim());
                if (name != "") q = q.Where(e => Fold(e.Nome).Contains(name) || Fold(e.Fantasia).Contains(name));
            }
            else
            {
                var prefix = Digits(string.Join("", r.Seg.Skip(1)));
                q = q.Where(e => prefix != "" && e.Cnpj.StartsWith(prefix, StringComparison.Ordinal));
            }
            return Page(q.OrderBy(e => Fold(e.Nome), StringComparer.Ordinal).Select(e => Model(e, u)).ToList(), r);
        }

        EntidadeFilantropicaEntity Model(Ent e, User u)
        {
            var city = _cidades.FirstOrDefault(c => c.ID == e.Cidade);
            return new EntidadeFilantropicaEntity
            {
                Codigo = e.Id, CNPJ = e.Cnpj, RazaoSocial = e.Nome, NomeFantasia = e.Fantasia, Logradouro = e.Ender, Bairro = e.Bairro,
                Municipio = city?.Nome, CodigoMunicipio = e.Cidade, CodigoMunicipioDNE = city?.CodigoDNE,
                Favorita = u.Favoritas.Contains(e.Id), Status = e.Status, StatusNegocio = e.StNegocio
            };
        }

        /// <summary>Upper case without accents, for the name search.</summary>
        static string Fold(string s)
        {
            const string from = "ÁÀÂÃÄÉÈÊËÍÌÎÏÓÒÔÕÖÚÙÛÜÇÑ", to = "AAAAAEEEEIIIIOOOOOUUUUCN";
            var chars = (s ?? "").ToUpperInvariant().ToCharArray();
            for (int i = 0; i < chars.Length; i++) { int k = from.IndexOf(chars[i]); if (k >= 0) chars[i] = to[k]; }
            return new string(chars);
        }

        static Res Page<T>(List<T> all, Req r, int? skip = null)
        {
            int limit = r.Int("limite", 20), page = Math.Max(1, r.Int("pagina", 1));
            if (limit <= 0) limit = 20;
            int from = skip ?? (page - 1) * limit;
            if (skip != null) page = from / limit + 1;
            return J(all.Skip(from).Take(limit).ToList())
                .With("X-Total-Count", all.Count)
                .With("X-Pagination", JsonConvert.SerializeObject(new { page, total_pages = (all.Count + limit - 1) / limit, limit }));
        }

        Res Donate(Req r, User u)
        {
            var d = JsonConvert.DeserializeObject<DoacaoEntity>(r.Body ?? "");
            if (d == null) return E(400, "Dados da doação ausentes.");
            var ent = _ents.FirstOrDefault(e => e.Id == d.IDEntidade) ?? _ents.FirstOrDefault(e => e.Cnpj == Digits(d.CNPJEntidade));
            if (ent == null) return E(400, "Entidade não encontrada.", 20);
            if (!ent.Status) return E(400, $"A entidade {ent.Nome} está inativa e não pode receber doações.", 21);
            string key = Digits(d.ChaveAcessoDocumento), cnpj = Digits(d.CNPJEstabelecimento);
            if (cnpj.Length != 14 && key.Length == 44) cnpj = key.Substring(6, 14);
            if (cnpj.Length != 14 || (d.NumeroDocumento <= 0 && key.Length != 44)) return E(400, "Dados do documento fiscal incompletos.", 22);
            var date = d.DataDocumento.Date;
            if (_acts.Any(x => x.E is DoacaoEntity o && ((key.Length == 44 && o.ChaveAcessoDocumento == key)
                    || (o.CNPJEstabelecimento == cnpj && o.NumeroDocumento == d.NumeroDocumento && o.DataDocumento.Date == date))))
                return E(400, "Este documento fiscal já foi doado.", 23);
            var est = _estabs.FirstOrDefault(e => e.Cnpj == cnpj);
            var don = new DoacaoEntity
            {
                CodigoAtividade = _nextId++, IDEntidade = ent.Id, CNPJEntidade = ent.Cnpj, NomeEntidade = ent.Nome, DataRegistro = DateTime.Now,
                Situacao = SituacaoDoacaoEnum.AGUARDANDO_ENVIO_DA_NF_PELO_CONTRIBUINTE, ChaveAcessoDocumento = key, Consumidor = u.Login,
                NomeEstabelecimento = est?.Nome ?? cnpj, CNPJEstabelecimento = cnpj, ValorDocumento = d.ValorDocumento, DataDocumento = date,
                RamoAtividadeEstabelecimento = est?.Ramo ?? RamoAtividadeEnum.INDEFINIDO, NumeroDocumento = d.NumeroDocumento,
                TipoDocumento = d.TipoDocumento, PermiteRejeicao = false, VisivelGerenciador = true,
                DescricaoResumida = DonationText[(int)SituacaoDoacaoEnum.AGUARDANDO_ENVIO_DA_NF_PELO_CONTRIBUINTE]
            };
            _acts.Add(new Act { Cpf = u.Login, E = don });
            return J(don, 201);
        }

        // ---- activities ----
        IEnumerable<Act> Mine(User u) => _acts.Where(x => x.Cpf == u.Login && !x.Rejeitado);

        /// <summary>List order: newest first, then by type, then by id (descending); X-LastRef resumes after an item in this order.</summary>
        static (long, int, long) Key(Act x) => (-x.E.DataDocumento.Ticks, (int)x.E.TipoAtividade, -x.E.CodigoAtividade);

        static AtividadeEntity Base(AtividadeEntity e) => new AtividadeEntity
        {
            CodigoAtividade = e.CodigoAtividade, NomeEstabelecimento = e.NomeEstabelecimento, CNPJEstabelecimento = e.CNPJEstabelecimento,
            ValorDocumento = e.ValorDocumento, DataDocumento = e.DataDocumento, RamoAtividadeEstabelecimento = e.RamoAtividadeEstabelecimento,
            TipoAtividade = e.TipoAtividade, DescricaoResumida = e.DescricaoResumida, NumeroDocumento = e.NumeroDocumento,
            TipoDocumento = e.TipoDocumento, PermiteRejeicao = e.PermiteRejeicao, VisivelGerenciador = e.VisivelGerenciador
        };

        Res Activities(Req r, User u)
        {
            var refDate = DateTime.TryParseExact(r.Q["dtreferencia"].ToString(), "yyyy-MM-dd", Inv, DateTimeStyles.None, out var d) ? d : DateTime.Today.AddDays(1);
            var types = new HashSet<TipoAtividadeEnum>();
            foreach (var t in r.Q["atividades"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                if (t.Equals("Cupom", StringComparison.OrdinalIgnoreCase)) types.Add(TipoAtividadeEnum.CompraComCPF);
                else if (Enum.TryParse<TipoAtividadeEnum>(t, true, out var k) && k >= TipoAtividadeEnum.CompraComCPF && k <= TipoAtividadeEnum.Reclamacao) types.Add(k);
            }
            RamoAtividadeEnum? ramo = Enum.TryParse<RamoAtividadeEnum>(r.Q["ramo"].ToString(), true, out var rm) && Enum.IsDefined(typeof(RamoAtividadeEnum), rm) && rm != RamoAtividadeEnum.INDEFINIDO ? rm : null;
            var list = Mine(u).Where(x => x.E.DataDocumento <= refDate && x.E.DataDocumento > refDate.AddMonths(-3)
                    && (types.Count == 0 || types.Contains(x.E.TipoAtividade)) && (ramo == null || x.E.RamoAtividadeEstabelecimento == ramo))
                .OrderBy(Key).ToList();
            int? skip = null;
            if (!string.IsNullOrWhiteSpace(r.LastRef))
            {
                var j = JObject.Parse(r.LastRef);
                long id = (long)j["id"];
                int tp = (int)j["tpatividade"];
                var anchor = _acts.FirstOrDefault(x => x.Cpf == u.Login && x.E.CodigoAtividade == id && (int)x.E.TipoAtividade == tp);
                skip = anchor == null ? list.Count : list.Count(x => Key(x).CompareTo(Key(anchor)) <= 0);
            }
            return Page(list.Select(x => Base(x.E)).ToList(), r, skip);
        }

        Res Show(Req r, Act act)
        {
            var body = JObject.Parse(r.Body ?? "");
            var date = body["data"]?.Type == JTokenType.Date ? (DateTime?)body["data"].ToObject<DateTime>() : null;
            if (date != null && date.Value.Date != act.E.DataDocumento.Date) return E(400, "A data não confere com a do documento.");
            act.E.VisivelGerenciador = (bool)body["exibir"];
            return N(204);
        }

        Res Reject(Req r, Act act)
        {
            var text = (r.Body ?? "").Trim().Trim('"');
            if (!DateTime.TryParseExact(text.Length > 10 ? text.Substring(0, 10) : text, "yyyy-MM-dd", Inv, DateTimeStyles.None, out var d) || d != act.E.DataDocumento.Date)
                return E(400, "A data não confere com a do documento.");
            if (act.E.PermiteRejeicao != true) return E(400, "Prazo para a exclusão do documento excedido.");
            act.Rejeitado = true;
            ((DocumentoFiscalEntity)act.E).ValorCredito = 0;
            return N(204);
        }

        Res Expenses(User u, string day)
        {
            if (!DateTime.TryParseExact(day, "yyyy-MM-dd", Inv, DateTimeStyles.None, out var d)) return E(400, "Data inválida.");
            var month = new DateTime(d.Year, d.Month, 1);
            var groups = Mine(u).Where(x => x.E is DocumentoFiscalEntity && x.E.VisivelGerenciador && x.E.DataDocumento >= month && x.E.DataDocumento < month.AddMonths(1))
                .GroupBy(x => x.E.RamoAtividadeEstabelecimento).Select(g => (Setor: g.Key, Total: g.Sum(x => x.E.ValorDocumento))).OrderByDescending(g => g.Total).ToList();
            var sum = groups.Sum(g => g.Total);
            return J(groups.Select(g => new ResumoGastoEntity { Mes = month, Setor = g.Setor, Total = g.Total, Percentual = Math.Round(g.Total * 100 / sum, 2) }).ToList());
        }
    }
}
